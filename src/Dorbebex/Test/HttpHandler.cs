using System;
using System.Web;

namespace Dorbebex.Test {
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
