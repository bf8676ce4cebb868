using System;
using System.Net;
using System.Windows.Forms;
using PTTools;

namespace TaobaoForm
{
    /// <summary>
    /// Browser login, shown when the form login fails. When the user has logged in and the page
    /// reaches www.taobao.com, the browser's cookies go into BaseToolsCls.container.
    /// </summary>
    public class FrmUrlLogin : Form
    {
        private const string LoginUrl = "https://login.taobao.com/member/login.jhtml?redirectURL=https%3A%2F%2Fwww.taobao.com%2F";
        private WebBrowser webBrowser1;

        public FrmUrlLogin()
        {
            TalleRa.WindowsCommon.SetWebBrowserFeatures(11);
            webBrowser1 = new WebBrowser();
            webBrowser1.Dock = DockStyle.Fill;
            webBrowser1.ScriptErrorsSuppressed = true;
            webBrowser1.DocumentCompleted += WebBrowser1_DocumentCompleted;
            Controls.Add(webBrowser1);
            Text = "淘宝登录";
            Load += (s, e) => webBrowser1.Navigate(LoginUrl);
        }

        private void WebBrowser1_DocumentCompleted(object sender, WebBrowserDocumentCompletedEventArgs e)
        {
            if (webBrowser1.Url == null || webBrowser1.Url.Host != "www.taobao.com" || webBrowser1.Document == null)
            {
                return;
            }
            string cookies = webBrowser1.Document.Cookie ?? "";
            // Document.Cookie has the form "a=1; b=2". Each pair is split at its first '=', so a
            // value containing '=' stays whole, and a pair with no name before '=' is dropped.
            foreach (string c in cookies.Split(";".ToCharArray(), StringSplitOptions.RemoveEmptyEntries))
            {
                int i = c.IndexOf('=');
                if (i > 0)
                {
                    // Path / and domain .taobao.com make the cookie go with requests to any Taobao
                    // subdomain.
                    BaseToolsCls.container.Add(new Cookie(c.Substring(0, i).Trim(), c.Substring(i + 1).Trim(), "/", ".taobao.com"));
                }
            }
            Close();
        }
    }
}
