/*
 * Writes one Windows event log entry each time any of thirteen HttpApplication pipeline events
 * fires, so the log shows the order in which ASP.NET raises them for each request. Init stores the
 * application, creates one delegate per event in a field, and subscribes each one. Dispose
 * unsubscribes those same delegates, so m_context must already be set by Init. Each handler builds
 * its log source from the runtime type name and its own method name. Only BeginRequest also logs a
 * message, the request path.
 */
using System;
using System.Web;

namespace Dorbebex.Test {
	public partial class OrderHttpModule : IHttpModule {
		/// <summary>
		/// The application whose events are subscribed. Init sets it once, and Dispose and
		/// OnBeginRequest read it.
		/// </summary>
		HttpApplication		m_context;
		/// <summary>
		/// Each field keeps the exact delegate added in Init, so Dispose can hand the same instance
		/// back to -= and remove that subscription.
		/// </summary>
		EventHandler        m_acquireRequestState;
		EventHandler        m_authenticateRequest;
		EventHandler        m_authorizeRequest;
		EventHandler		m_beginRequest;
		EventHandler        m_endRequest;
		EventHandler        m_error;
		EventHandler        m_PostRequestHandlerExecute;
		EventHandler        m_PreRequestHandlerExecute;
		EventHandler        m_PreSendRequestContent;
		EventHandler        m_PreSendRequestHeaders;
		EventHandler        m_ReleaseRequestState;
		EventHandler        m_ResolveRequestCache;
		EventHandler        m_UpdateRequestCache;


		public void Init(HttpApplication context) {
			m_context = context;

			// Add event handlers
			m_acquireRequestState       = new EventHandler(OnAcquireRequestState);
			m_authenticateRequest       = new EventHandler(OnAuthenticateRequest);
			m_authorizeRequest          = new EventHandler(OnAuthorizeRequest);
			m_beginRequest              = new EventHandler(OnBeginRequest);
			m_endRequest                = new EventHandler(OnEndRequest);
			m_error                     = new EventHandler(OnError);
			m_PostRequestHandlerExecute = new EventHandler(OnPostRequestHandlerExecute);
			m_PreRequestHandlerExecute  = new EventHandler(OnPreRequestHandlerExecute);
			m_PreSendRequestContent     = new EventHandler(OnPreSendRequestContent);
			m_PreSendRequestHeaders     = new EventHandler(OnPreSendRequestHeaders);
			m_ReleaseRequestState       = new EventHandler(OnReleaseRequestState);
			m_ResolveRequestCache       = new EventHandler(OnResolveRequestCache);
			m_UpdateRequestCache        = new EventHandler(OnUpdateRequestCache);

			// The order of these subscriptions does not decide the order of the log entries. The
			// application raises these events in its own pipeline order, and it raises Error only
			// when an unhandled exception occurs.
			m_context.AcquireRequestState += m_acquireRequestState		;
			m_context.AuthenticateRequest += m_authenticateRequest		;
			m_context.AuthorizeRequest    += m_authorizeRequest			;
			m_context.BeginRequest	      += m_beginRequest				;
			m_context.EndRequest	      += m_endRequest				;
			m_context.Error               += m_error		            ;
			m_context.PostRequestHandlerExecute  += m_PostRequestHandlerExecute;
			m_context.PreRequestHandlerExecute   += m_PreRequestHandlerExecute ;
			m_context.PreSendRequestContent      += m_PreSendRequestContent    ;
			m_context.PreSendRequestHeaders	     += m_PreSendRequestHeaders    ;
			m_context.ReleaseRequestState        += m_ReleaseRequestState      ;
			m_context.ResolveRequestCache        += m_ResolveRequestCache      ;
			m_context.UpdateRequestCache         += m_UpdateRequestCache       ;
		}

		/// <summary>
		/// Removes all thirteen handlers that Init added. If Init never ran, m_context is null and
		/// the first removal throws NullReferenceException. The delegate fields keep their values
		/// afterwards.
		/// </summary>
		public void Dispose() {
			// Remove event handlers
			m_context.AcquireRequestState -= m_acquireRequestState		;
			m_context.AuthenticateRequest -= m_authenticateRequest		;
			m_context.AuthorizeRequest    -= m_authorizeRequest			;
			m_context.BeginRequest	      -= m_beginRequest				;
			m_context.EndRequest	      -= m_endRequest				;
			m_context.Error               -= m_error		            ;
			m_context.PostRequestHandlerExecute  -= m_PostRequestHandlerExecute;
			m_context.PreRequestHandlerExecute   -= m_PreRequestHandlerExecute ;
			m_context.PreSendRequestContent      -= m_PreSendRequestContent    ;
			m_context.PreSendRequestHeaders	     -= m_PreSendRequestHeaders    ;
			m_context.ReleaseRequestState        -= m_ReleaseRequestState      ;
			m_context.ResolveRequestCache        -= m_ResolveRequestCache      ;
			m_context.UpdateRequestCache         -= m_UpdateRequestCache       ;
		}

		/// <summary>
		/// StackTrace(0, false) starts at the current frame and skips file information, so
		/// GetFrame(0).GetMethod().Name gives this handler's own name. That yields a source such as
		/// "OrderHttpModule_OnAcquireRequestState", and the message is empty.
		/// </summary>
		protected void OnAcquireRequestState(Object sender, EventArgs ea) {System.Diagnostics.EventLog.WriteEntry(GetType().Name + "_" + new System.Diagnostics.StackTrace(0, false).GetFrame(0).GetMethod().Name,"");}
		/// <summary>
		/// GetType() returns the runtime type, so a derived class changes the prefix of every
		/// source name that these handlers write.
		/// </summary>
		protected void OnAuthenticateRequest(Object sender, EventArgs ea) {System.Diagnostics.EventLog.WriteEntry(GetType().Name + "_" + new System.Diagnostics.StackTrace(0, false).GetFrame(0).GetMethod().Name,"");}
		protected void OnAuthorizeRequest(Object sender, EventArgs ea)    {System.Diagnostics.EventLog.WriteEntry(GetType().Name + "_" + new System.Diagnostics.StackTrace(0, false).GetFrame(0).GetMethod().Name,"");}
		/// <summary>
		/// This is the only handler that logs a message. It reads the path from the Request of the
		/// application stored in Init.
		/// </summary>
		protected void OnBeginRequest(Object sender, EventArgs ea)        {System.Diagnostics.EventLog.WriteEntry(GetType().Name + "_" + new System.Diagnostics.StackTrace(0, false).GetFrame(0).GetMethod().Name,m_context.Request.Path);}
		protected void OnEndRequest(Object sender, EventArgs ea)          {System.Diagnostics.EventLog.WriteEntry(GetType().Name + "_" + new System.Diagnostics.StackTrace(0, false).GetFrame(0).GetMethod().Name,"");}
		/// <summary>
		/// Records only that Error fired. It does not read or clear the exception.
		/// </summary>
		protected void OnError(Object sender, EventArgs ea)               {System.Diagnostics.EventLog.WriteEntry(GetType().Name + "_" + new System.Diagnostics.StackTrace(0, false).GetFrame(0).GetMethod().Name,"");}
		protected void OnPostRequestHandlerExecute(Object sender, EventArgs ea) {System.Diagnostics.EventLog.WriteEntry(GetType().Name + "_" + new System.Diagnostics.StackTrace(0, false).GetFrame(0).GetMethod().Name,"");}
		protected void OnPreRequestHandlerExecute(Object sender, EventArgs ea)  {System.Diagnostics.EventLog.WriteEntry(GetType().Name + "_" + new System.Diagnostics.StackTrace(0, false).GetFrame(0).GetMethod().Name,"");}
		protected void OnPreSendRequestContent(Object sender, EventArgs ea)     {System.Diagnostics.EventLog.WriteEntry(GetType().Name + "_" + new System.Diagnostics.StackTrace(0, false).GetFrame(0).GetMethod().Name,"");}
		protected void OnPreSendRequestHeaders(Object sender, EventArgs ea)     {System.Diagnostics.EventLog.WriteEntry(GetType().Name + "_" + new System.Diagnostics.StackTrace(0, false).GetFrame(0).GetMethod().Name,"");}
		protected void OnReleaseRequestState(Object sender, EventArgs ea)       {System.Diagnostics.EventLog.WriteEntry(GetType().Name + "_" + new System.Diagnostics.StackTrace(0, false).GetFrame(0).GetMethod().Name,"");}
		protected void OnResolveRequestCache(Object sender, EventArgs ea)       {System.Diagnostics.EventLog.WriteEntry(GetType().Name + "_" + new System.Diagnostics.StackTrace(0, false).GetFrame(0).GetMethod().Name,"");}
		/// <summary>
		/// Each distinct source string written here is a separate event log source, so the thirteen
		/// handlers write under thirteen separate sources.
		/// </summary>
		protected void OnUpdateRequestCache(Object sender, EventArgs ea)        {System.Diagnostics.EventLog.WriteEntry(GetType().Name + "_" + new System.Diagnostics.StackTrace(0, false).GetFrame(0).GetMethod().Name,"");}
	}
}
