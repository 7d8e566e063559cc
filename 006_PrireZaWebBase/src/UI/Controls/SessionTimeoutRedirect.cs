/*
 * ASP.NET literal control that sets up a client-side session timeout. At init it registers an
 * embedded script library. At load it registers, once per page, a startup script that writes the
 * control's settings as global JavaScript variables, calls setupTimeout, and starts a repeating
 * showSeconds timer; neither function is defined in that generated script. Render wraps the
 * literal's text in a div with a fixed id.
 */
namespace PrireZa.Web.Base.UI.Controls
{
    using System;
    using System.ComponentModel;
    using System.Text;
    using System.Web.UI;
    using System.Web.UI.WebControls;

    [ToolboxData("<{0}:SessionTimeoutRedirect runat=server></{0}:SessionTimeoutRedirect>")]
    public class SessionTimeoutRedirect : Literal
    {
        /// <summary>
        /// Seconds until the session expires; the script receives it in milliseconds, so 1200
        /// becomes 1200000.
        /// </summary>
        [Browsable(true)]
        [Description("Session Timeout in seconds.")]
        [PersistenceModeAttribute(PersistenceMode.Attribute)]
        public int Timeout
        {
            get { return mTimeout; }
            set { mTimeout = value; }
        }

        [Browsable(true)]
        [Description("Warning timer before session timing out in seconds.")]
        [PersistenceModeAttribute(PersistenceMode.Attribute)]
        public int WarningTimeout
        {
            get { return mWarningTimeout; }
            set { mWarningTimeout = value; }
        }

        /// <summary>
        /// Written unescaped inside a single-quoted JavaScript string.
        /// </summary>
        [Browsable(true)]
        [Description("Url of login page!")]
        [PersistenceModeAttribute(PersistenceMode.Attribute)]
        public Uri LoginUrl
        {
            get { return mLoginUrl; }
            set { mLoginUrl = value; }
        }

        /// <summary>
        /// Written unescaped inside a single-quoted JavaScript string, like LoginUrl.
        /// </summary>
        [Browsable(true)]
        [Description("Id of form to submit when session expires.")]
        [PersistenceModeAttribute(PersistenceMode.Attribute)]
        public string FormId
        {
            get { return mFormId; }
            set { mFormId = value; }
        }

        /// <summary>
        /// Seconds between showSeconds calls; 5 becomes a 5000 ms interval.
        /// </summary>
        [Browsable(true)]
        [Description("Timer interval.")]
        [PersistenceModeAttribute(PersistenceMode.Attribute)]
        public int TimerInterval
        {
            get { return mTimerInterval; }
            set { mTimerInterval = value; }
        }

        /// <summary>
        /// Shared key, so only one startup script is emitted per page even when several of these
        /// controls are present.
        /// </summary>
        private const String Key_SessionTimeout = "Key_SessionTimeout";
        private int mTimeout;
        private int mWarningTimeout;
        private Uri mLoginUrl;
        private string mFormId;
        private int mTimerInterval;

        protected override void OnInit(EventArgs e)
        {
            base.OnInit(e);
            // Client script resources are emitted near the start of the form and startup scripts
            // near its end, so the library is loaded before the startup code calls into it.
            Page.ClientScript.RegisterClientScriptResource(ControlResources.ControlType, ControlResources.SCRIPTLIBRARY_SessionTimeoutRedirect);
        }

        protected override void OnLoad(EventArgs e)
        {
            // Only the first instance on a page registers; any later instance's property values
            // never reach the script.
            if (!Page.ClientScript.IsStartupScriptRegistered(Key_SessionTimeout))
            {
                Page.ClientScript.RegisterStartupScript(ControlResources.ControlType, Key_SessionTimeout, GetSessionTimeoutScriptLoader(), true);
            }
            base.OnLoad(e);
        }

        protected override void OnPreRender(EventArgs e)
        {
            base.OnPreRender(e);
        }

        protected override void Render(HtmlTextWriter writer)
        {
            // Fixed id gives client script a known element to find the message container.
            writer.Write("<div id=\"sessionTimeOutMessage\">");
            base.Render(writer);
            writer.Write("</div>");
        }

        private String GetSessionTimeoutScriptLoader()
        {
            StringBuilder stringBuilder = new StringBuilder();
            stringBuilder.AppendFormat("var formId = '{0}';{1}", this.mFormId, Environment.NewLine);
            stringBuilder.AppendFormat("var loginUrl = '{0}';{1}", this.mLoginUrl, Environment.NewLine);
            stringBuilder.AppendFormat("var totalTimeoutMilliseconds = {0};{1}", this.mTimeout * 1000, Environment.NewLine);
            stringBuilder.AppendFormat("var timeoutID;   {0}", Environment.NewLine);
            // The countdown starts from the full timeout.
            stringBuilder.AppendFormat("var leftTimeoutMilliseconds = totalTimeoutMilliseconds;{0}", Environment.NewLine);
            stringBuilder.AppendFormat("var warningTimeout = {0};{1}", this.mWarningTimeout * 1000, Environment.NewLine);
            stringBuilder.AppendFormat("var timerInterval = {0};{1}", this.mTimerInterval * 1000, Environment.NewLine);
            // No newline follows these last two statements, so they end up on one line; their
            // semicolons keep them separate.
            stringBuilder.AppendFormat("setupTimeout();");
            stringBuilder.AppendFormat("window.setInterval(showSeconds, timerInterval);");

            return stringBuilder.ToString();
        }
    }
}
