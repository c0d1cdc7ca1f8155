using Xamarin.Forms;

namespace zalletro.Controls
{
    /// <summary>
    /// Entry drawn without underline or suggestions by its platform renderer.
    /// </summary>
    public class CustomEntry : Entry
    {
    }
}
