/// <summary>
/// Shows itself, then puts its loading overlay into the loading state.
/// </summary>
public class IntermissionPanel : MenuPanel
{
    public LoadingPanel loadingOverlay;

    public void LoadingState()
    {
        Show();
        loadingOverlay.StartLoadingState();
    }
}
