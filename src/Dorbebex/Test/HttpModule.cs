/*
 * Writes the request path to the Windows event log whenever the application raises BeginRequest.
 * Init subscribes the handler and Dispose removes it, so Dispose needs Init to have run first.
 */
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
			// The source is the runtime type name plus "_BeginRequest", and the message is the
			// path of the current request.
			System.Diagnostics.EventLog.WriteEntry(GetType().Name + "_BeginRequest",m_context.Request.Path);
		}
	}
}
