/*
 * Pulses image's scale between min and max with DOTween, and gives image1 short scale tweens to
 * min1, normal size and max1 through Down, Mid and Up.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class Animxiaoguo : MonoBehaviour {

    public Image image;

    public float min;

    public float max;

    public float t;
    // Use this for initialization
    void Start () {

        if (image != null)
        {
            // The pulse starts only when image is assigned, two seconds after Start.
            Invoke("Animation",2);
        }
       
    }

    public void Animation()
    {
        image.transform.DOScale(Vector3.one * min, t);
        // Animation and Animation1 schedule each other by name after t seconds, so once started
        // the pulse repeats while the component runs, each half lasting t.
        Invoke("Animation1", t);
    }

    public void Animation1()
    {
        Invoke("Animation", t);
        image.transform.DOScale(Vector3.one * max, t);
    }
    public Image image1;

    public float min1 = 0.9f;

    public float max1 = 1.1f;

    public float t1 =1;
    public void Down()
    {
        image1.transform.DOScale(Vector3.one * min1,0.1f);
    }

    public void Mid()
    {
        image1.transform.DOScale(Vector3.one *1,0.15f);
    }

    public void Up()
    {
        
            image1.transform.DOScale(Vector3.one * max1, 0.1f);
    }

    public void Mouseup()
    {
    }

    // Update is called once per frame
    void Update () {

    }
}
