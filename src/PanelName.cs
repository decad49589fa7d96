/// <summary>
/// The panels a SceneManagerPanelBase opens and closes by name.
/// </summary>
public enum PanelName
{
    PN_MAIN,
    PN_SET,
    PN_SHOP,
    PN_CONTACTUS
}
