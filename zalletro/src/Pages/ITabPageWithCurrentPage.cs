/*
 * Lets a tab page be told the current page number and the Page instance shown there.
 */
using Xamarin.Forms;

namespace zalletro.Pages
{
    public interface ITabPageWithCurrentPage
    {
        void SetCurrentPageNumber(int pageNumber, Page currentPage);
    }
}
