/*
 * Once CEF creates a browser, this handler sizes the browser's native window to the width and
 * height of its hosting WinForms control, then the base close handling is replaced by returning
 * false.
 */
using System;
using DorlaTo.Common.WindowsSdk;
using Xilium.CefGlue;
using Xilium.CefGlue.WindowsForms;

namespace DorlaTo.Platform.Util
{
	public class WebkitCefWebLifeSpanHandler : CefWebLifeSpanHandler
	{
		public WebkitCefWebLifeSpanHandler(CefWebBrowser core)
			: base(core)
		{
		}

		protected override void OnAfterCreated(CefBrowser browser)
		{
			base.OnAfterCreated(browser);
			CefWebBrowser webBrowser = CefWebBrowser.FromCefBrowser(browser);
			// Resizing is skipped when no hosting control is found for the browser.
			if (webBrowser != null)
			{
				BrowserAfterCreated(webBrowser, browser);
			}
		}

		protected override bool DoClose(CefBrowser browser)
		{
			return false;
		}

		internal void BrowserAfterCreated(CefWebBrowser ctrl, CefBrowser browser)
		{
			ResizeWindow(browser.GetHost().GetWindowHandle(), ctrl.Width, ctrl.Height);
		}

		private static void ResizeWindow(IntPtr handle, int width, int height)
		{
			if (handle == IntPtr.Zero) return;
			// The flags keep the window's position and Z-order, so only its size changes.
			WinApi.SetWindowPos(handle, IntPtr.Zero, 0, 0, width, height, SetWindowPosFlags.NoMove | SetWindowPosFlags.NoZorder);
		}
	}
}
