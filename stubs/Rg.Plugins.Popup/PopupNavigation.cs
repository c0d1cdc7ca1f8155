// Stand-in for the NuGet package Rg.Plugins.Popup (IPopupNavigation and PopupNavigation): a real popup stack;
// pushing shows the page (appearing, then the end of its appearing animation), popping hides it.
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Rg.Plugins.Popup.Pages;
using Xamarin.Forms;

namespace Rg.Plugins.Popup.Contracts
{
    public interface IPopupNavigation
    {
        IReadOnlyList<PopupPage> PopupStack { get; }

        Task PushAsync(PopupPage page, bool animate = true);

        Task PopAsync(bool animate = true);

        Task RemovePageAsync(PopupPage page, bool animate = true);
    }
}

namespace Rg.Plugins.Popup.Services
{
    using Rg.Plugins.Popup.Contracts;

    public static class PopupNavigation
    {
        public static IPopupNavigation Instance { get; } = new PopupNavigationImpl();
    }

    internal class PopupNavigationImpl : IPopupNavigation
    {
        private readonly object _locker = new object();
        private readonly List<PopupPage> _popupStack = new List<PopupPage>();

        public IReadOnlyList<PopupPage> PopupStack
        {
            get { lock (_locker) return _popupStack.ToArray(); }
        }

        /// <summary>
        /// The animate argument is ignored in this stub and no native popup is added or removed; in
        /// the package, animate decides whether the page's animations are played.
        /// </summary>
        public Task PushAsync(PopupPage page, bool animate = true)
        {
            lock (_locker)
            {
                if (_popupStack.Contains(page))
                    throw new InvalidOperationException("The page has been pushed already. Pop or remove the page before to push it again");
                _popupStack.Add(page);
            }
            page.Parent = Application.Current;
            page.SendAppearing();
            return page.AppearingAnimationEnd();
        }

        public Task PopAsync(bool animate = true)
        {
            PopupPage page;
            lock (_locker)
            {
                if (_popupStack.Count == 0)
                    throw new IndexOutOfRangeException("No Page in PopupStack");
                page = _popupStack[_popupStack.Count - 1];
            }
            return RemovePageAsync(page, animate);
        }

        public Task RemovePageAsync(PopupPage page, bool animate = true)
        {
            if (page == null)
                throw new InvalidOperationException("Page can not be null");
            lock (_locker)
            {
                if (!_popupStack.Contains(page))
                    throw new InvalidOperationException("The page has not been pushed yet or has been removed already");
            }
            return RemoveAsync(page);
        }

        private async Task RemoveAsync(PopupPage page)
        {
            await page.DisappearingAnimationBegin();
            page.SendDisappearing();
            lock (_locker) _popupStack.Remove(page);
            page.Parent = null;
        }
    }
}
