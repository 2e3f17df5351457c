namespace LanvaRa.UI
{
    /// <summary>
    /// Explains the game; on the first start closing it deals the first game (HudWindow).
    /// </summary>
    public class TutorialWindow : UIWindow
    {
        public void OnLetsPlayButtonClicked()
        {
            UIManager.Instance.CloseActiveWindow();
        }
    }
}
