using System;
using System.Web;

namespace Dorbebex.Test {
	public partial class HttpModule : IHttpModule {
		HttpApplication		m_context;
		EventHandler		m_beginRequest;

		public void Init(HttpApplication context) {
			m_context = context;

			// Add event handlers
			m_beginRequest = new EventHandler(OnBeginRequest);
			m_context.BeginRequest	            += m_beginRequest;
		}

		public void Dispose() {
			System.Diagnostics.EventLog.WriteEntry("Dorbebex.Test.HttpModule_Dispose","");

			// Remove event handlers
			m_context.BeginRequest	            -= m_beginRequest;
			m_beginRequest = null;
		}

		protected void OnBeginRequest(Object sender, EventArgs ea) {
			System.Diagnostics.EventLog.WriteEntry(GetType().Name + "_BeginRequest",m_context.Request.Path);
		}
	}

	public class HttpHandler : IHttpHandler {
		public void ProcessRequest(HttpContext context) {
			System.Diagnostics.EventLog.WriteEntry(base.GetType().Name + "ProcessRequest", context.Request.Path);

			string path = context.Request.Path;
			int args = path.LastIndexOf('/');
			int i = path.LastIndexOf('/', args-1);
			string cPath = path.Substring(0, i);
			string fileName = path.Substring(i+1, path.Length-i-1);

			string[] rgs = fileName.Split('/');
			string company = rgs[0];
			string cfClosedApp = rgs[1];

			cfClosedApp = System.IO.Path.GetFileNameWithoutExtension(cfClosedApp);

			context.Items.Add("company", company);
			context.Server.Transfer(cPath + "/" + cfClosedApp + ".aspx");
		}

		public bool IsReusable {
			get { return true; }
		}
	}

}
