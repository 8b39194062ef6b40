/// <summary>
/// The navigation buttons: each names its sprite "menu-bt-&lt;name&gt;" and its MenuController method
/// "&lt;Name&gt;Clicked".
/// </summary>
public enum MenuButton
{
    home,
    options,
    missions,
    gifts,
    shop,
    gameCenter,
    rate
}
