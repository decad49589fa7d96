/*
 * Runs a help popup with two paged sections, HOW and BON, by switching GameObjects on and off. HOW
 * pages through H1 to H5, and BON pages through B1 and B2. Each page shows one of the dots D1 to
 * D7 and a fitting pair of arrow objects. OnBtnHow and OnBtnBonus first call Start to hide
 * everything, then open the first page of their section. OnBtnZUO and OnBtnYOU find whichever page
 * is active and swap it for its neighbour. Close hides everything again.
 */
using UnityEngine;
using UnityEngine.UI;
public class HelpPannel : MonoBehaviour
{   
    public GameObject Help;
    public GameObject H1;
    public GameObject H2;
    public GameObject H3;
    public GameObject H4;
    public GameObject H5;
    public GameObject B1;
    public GameObject B2;  
    public GameObject HZUO1;
    public GameObject HZUO2;
    public GameObject HYOU1;
    public GameObject HYOU2;
    public GameObject BZUO1;
    public GameObject BZUO2;
    public GameObject BYOU1;
    public GameObject BYOU2;    
    public GameObject HOW;
    public GameObject BON;
    public GameObject D1;
    public GameObject D2;
    public GameObject D3;
    public GameObject D4;
    public GameObject D5;
    public GameObject D6;
    public GameObject D7;
    // Start is called before the first frame update
    void Start()
    {
        // Also called from OnBtnHow and OnBtnBonus to reset the popup. It leaves Help and the dots
        // D1 to D7 untouched, because each open or step method sets the dots itself.
        HOW.gameObject.SetActive(false);
        BON.gameObject.SetActive(false);
        H1.gameObject.SetActive(false);
        H2.gameObject.SetActive(false);
        H3.gameObject.SetActive(false);
        H4.gameObject.SetActive(false);
        H5.gameObject.SetActive(false);
        B1.gameObject.SetActive(false);
        B2.gameObject.SetActive(false);
        HZUO1.gameObject.SetActive(false);
        HZUO2.gameObject.SetActive(false);
        HYOU1.gameObject.SetActive(false);
        HYOU2.gameObject.SetActive(false);
        BZUO1.gameObject.SetActive(false);
        BZUO2.gameObject.SetActive(false);
        BYOU1.gameObject.SetActive(false);
        BYOU2.gameObject.SetActive(false);        
    }
    /// <summary>
    /// Opens How on page 1, showing dot D1, the greyed left arrow HZUO2 and the active right arrow
    /// HYOU1. Every page is hidden first, so no page left open earlier stays active.
    /// </summary>
    public void OnBtnHow()
    {
        Start();
        HOW.gameObject.SetActive(true);
        BON.gameObject.SetActive(false);
        // Runs before H1 is activated, after Start has hidden every page.
        AnimTool.instance.ScaleOpen(H1);
        H1.gameObject.SetActive(true);
        D1.gameObject.SetActive(true);
        D2.gameObject.SetActive(false);
        D3.gameObject.SetActive(false);
        D4.gameObject.SetActive(false);
        D5.gameObject.SetActive(false);
        D6.gameObject.SetActive(false);
        D7.gameObject.SetActive(false);
        // The BON arrows are switched off so that only the HOW arrow pair shows.
        BZUO1.gameObject.SetActive(false);
        BZUO2.gameObject.SetActive(false);
        BYOU1.gameObject.SetActive(false);
        BYOU2.gameObject.SetActive(false);
        HZUO1.gameObject.SetActive(false);
        HZUO2.gameObject.SetActive(true);
        HYOU1.gameObject.SetActive(true);
        HYOU2.gameObject.SetActive(false);
    }
    /// <summary>
    /// Opens Bonus on page 1, showing dot D6, with the left arrow greyed and the right one active.
    /// Every page is hidden first, as in OnBtnHow.
    /// </summary>
    public void OnBtnBonus()
    {
        Start();
        HOW.gameObject.SetActive(false);
        BON.gameObject.SetActive(true);
        // Same order as OnBtnHow: ScaleOpen on the first page, then the page is activated.
        AnimTool.instance. ScaleOpen(B1);
        B1.gameObject.SetActive(true);
        BZUO1.gameObject.SetActive(false);
        BZUO2.gameObject.SetActive(true);
        BYOU1.gameObject.SetActive(true);
        BYOU2.gameObject.SetActive(false);
        // The HOW arrows are switched off so that only the BON pair shows.
        HZUO1.gameObject.SetActive(false);
        HZUO2.gameObject.SetActive(false);
        HYOU1.gameObject.SetActive(false);
        HYOU2.gameObject.SetActive(false);
        D1.gameObject.SetActive(false);
        D2.gameObject.SetActive(false);
        D3.gameObject.SetActive(false);
        D4.gameObject.SetActive(false);
        D5.gameObject.SetActive(false);
        // BON pages use D6 and D7, so D1 to D5 are all switched off here.
        D6.gameObject.SetActive(true);
        D7.gameObject.SetActive(false);
    }
    public void OnBtnZUO()
    {
        // Checks B2 first, then H2 to H5 in order, and the first active page wins. When B1 or H1
        // is active, no branch matches and the click does nothing, so the first page cannot step
        // back further.
        if (B2.gameObject.activeSelf)
        {
            B2.gameObject.SetActive(false);
            B1.gameObject.SetActive(true);
            BZUO1.gameObject.SetActive(false);
            BZUO2.gameObject.SetActive(true);
            BYOU1.gameObject.SetActive(true);
            BYOU2.gameObject.SetActive(false);
            D1.gameObject.SetActive(false);
            D2.gameObject.SetActive(false);
            D3.gameObject.SetActive(false);
            D4.gameObject.SetActive(false);
            D5.gameObject.SetActive(false);
            D6.gameObject.SetActive(true);
            D7.gameObject.SetActive(false);
        }
        else if(H2.gameObject.activeSelf)
        {
            // Returning to H1 switches HZUO1 off and HZUO2 on, the same arrow state that OnBtnHow
            // sets.
            H2.gameObject.SetActive(false);
            H1.gameObject.SetActive(true);
            HZUO1.gameObject.SetActive(false);
            HZUO2.gameObject.SetActive(true);
            HYOU1.gameObject.SetActive(true);
            HYOU2.gameObject.SetActive(false);
            D1.gameObject.SetActive(true);
            D2.gameObject.SetActive(false);
            D3.gameObject.SetActive(false);
            D4.gameObject.SetActive(false);
            D5.gameObject.SetActive(false);
            D6.gameObject.SetActive(false);
            D7.gameObject.SetActive(false);
        }
        else if (H3.gameObject.activeSelf)
        {
            // Middle pages H2 to H4 show HZUO1 and HYOU1 together.
            H3.gameObject.SetActive(false);
            H2.gameObject.SetActive(true);            
            HZUO1.gameObject.SetActive(true);
            HZUO2.gameObject.SetActive(false);
            HYOU1.gameObject.SetActive(true);
            HYOU2.gameObject.SetActive(false);
            D1.gameObject.SetActive(false);
            D2.gameObject.SetActive(true);
            D3.gameObject.SetActive(false);
            D4.gameObject.SetActive(false);
            D5.gameObject.SetActive(false);
            D6.gameObject.SetActive(false);
            D7.gameObject.SetActive(false);
        }
        else if (H4.gameObject.activeSelf)
        {
            H4.gameObject.SetActive(false);
            H3.gameObject.SetActive(true);
            HZUO1.gameObject.SetActive(true);
            HZUO2.gameObject.SetActive(false);
            HYOU1.gameObject.SetActive(true);
            HYOU2.gameObject.SetActive(false);
            D1.gameObject.SetActive(false);
            D2.gameObject.SetActive(false);
            D3.gameObject.SetActive(true);
            D4.gameObject.SetActive(false);
            D5.gameObject.SetActive(false);
            D6.gameObject.SetActive(false);
            D7.gameObject.SetActive(false);
        }
        else if (H5.gameObject.activeSelf)
        {
            // Leaving H5 swaps HYOU2 back to HYOU1, undoing the change OnBtnYOU makes when it
            // reaches H5.
            H5.gameObject.SetActive(false);
            H4.gameObject.SetActive(true);
            HZUO1.gameObject.SetActive(true);
            HZUO2.gameObject.SetActive(false);
            HYOU1.gameObject.SetActive(true);
            HYOU2.gameObject.SetActive(false);
            D1.gameObject.SetActive(false);
            D2.gameObject.SetActive(false);
            D3.gameObject.SetActive(false);
            D4.gameObject.SetActive(true);
            D5.gameObject.SetActive(false);
            D6.gameObject.SetActive(false);
            D7.gameObject.SetActive(false);
        }
    }
    public void OnBtnYOU()
    {
        // Checks B1 first, then H1 to H4. When B2 or H5 is active, no branch matches, so the last
        // page ignores the click.
        if (B1.gameObject.activeSelf)
        {
            // Moving to B2 swaps both BON arrow pairs, switching BYOU2 and BZUO1 on, and moves the
            // dot from D6 to D7.
            B1.gameObject.SetActive(false);
            B2.gameObject.SetActive(true);
            BYOU1.gameObject.SetActive(false);
            BYOU2.gameObject.SetActive(true);
            BZUO1.gameObject.SetActive(true);
            BZUO2.gameObject.SetActive(false);
            D1.gameObject.SetActive(false);
            D2.gameObject.SetActive(false);
            D3.gameObject.SetActive(false);
            D4.gameObject.SetActive(false);
            D5.gameObject.SetActive(false);
            D6.gameObject.SetActive(false);
            D7.gameObject.SetActive(true);
        }
        else if (H1.gameObject.activeSelf)
        {
            // From H1 the step turns HZUO1 on, giving the two-sided arrow state kept on H2 to H4.
            H1.gameObject.SetActive(false);
            H2.gameObject.SetActive(true);
            HZUO1.gameObject.SetActive(true);
            HZUO2.gameObject.SetActive(false);
            HYOU1.gameObject.SetActive(true);
            HYOU2.gameObject.SetActive(false);
            D1.gameObject.SetActive(false);
            D2.gameObject.SetActive(true);
            D3.gameObject.SetActive(false);
            D4.gameObject.SetActive(false);
            D5.gameObject.SetActive(false);
            D6.gameObject.SetActive(false);
            D7.gameObject.SetActive(false);
        }
        else if (H2.gameObject.activeSelf)
        {
            H2.gameObject.SetActive(false);
            H3.gameObject.SetActive(true);
            HZUO1.gameObject.SetActive(true);
            HZUO2.gameObject.SetActive(false);
            HYOU1.gameObject.SetActive(true);
            HYOU2.gameObject.SetActive(false);
            D1.gameObject.SetActive(false);
            D2.gameObject.SetActive(false);
            D3.gameObject.SetActive(true);
            D4.gameObject.SetActive(false);
            D5.gameObject.SetActive(false);
            D6.gameObject.SetActive(false);
            D7.gameObject.SetActive(false);
        }
        else if (H3.gameObject.activeSelf)
        {
            H3.gameObject.SetActive(false);
            H4.gameObject.SetActive(true);
            HZUO1.gameObject.SetActive(true);
            HZUO2.gameObject.SetActive(false);
            HYOU1.gameObject.SetActive(true);
            HYOU2.gameObject.SetActive(false);
            D1.gameObject.SetActive(false);
            D2.gameObject.SetActive(false);
            D3.gameObject.SetActive(false);
            D4.gameObject.SetActive(true);
            D5.gameObject.SetActive(false);
            D6.gameObject.SetActive(false);
            D7.gameObject.SetActive(false);
        }
        else if (H4.gameObject.activeSelf)
        {
            // Reaching H5 switches HYOU1 off and HYOU2 on and lights D5.
            H4.gameObject.SetActive(false);
            H5.gameObject.SetActive(true);
            HZUO1.gameObject.SetActive(true);
            HZUO2.gameObject.SetActive(false);
            HYOU1.gameObject.SetActive(false);
            HYOU2.gameObject.SetActive(true);
            D1.gameObject.SetActive(false);
            D2.gameObject.SetActive(false);
            D3.gameObject.SetActive(false);
            D4.gameObject.SetActive(false);
            D5.gameObject.SetActive(true);
            D6.gameObject.SetActive(false);
            D7.gameObject.SetActive(false);
        }
    }
    public void Close()
    {
        // Both sections are passed to ScaleClose whichever one is open, then every page and arrow
        // object is switched off. The dots D1 to D7 keep their last state until the next OnBtnHow
        // or OnBtnBonus call sets them again.
        AnimTool.instance.ScaleClose(HOW.gameObject);
        AnimTool.instance.ScaleClose(BON.gameObject);
        HOW.gameObject.SetActive(false);
        BON.gameObject.SetActive(false);
        H1.gameObject.SetActive(false);
        H2.gameObject.SetActive(false);
        H3.gameObject.SetActive(false);
        H4.gameObject.SetActive(false);
        H5.gameObject.SetActive(false);
        B1.gameObject.SetActive(false);
        B2.gameObject.SetActive(false);
        HZUO1.gameObject.SetActive(false);
        HZUO2.gameObject.SetActive(false);
        HYOU1.gameObject.SetActive(false);
        HYOU2.gameObject.SetActive(false);
        BZUO1.gameObject.SetActive(false);
        BZUO2.gameObject.SetActive(false);
        BYOU1.gameObject.SetActive(false);
        BYOU2.gameObject.SetActive(false);
    }
}
