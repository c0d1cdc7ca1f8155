namespace zalletro.Pages
{
    /// <summary>
    /// Menu targets that open a web page instead of an app page (MasterPage).
    /// </summary>
    public class AboutAndFagTargetType
    {
    }

    public class PrivacyTargetType
    {
    }
}
