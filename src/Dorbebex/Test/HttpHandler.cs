/*
 * Routes a path like base/company/page.ext to base/page.aspx, putting the company segment in the
 * request items for the target page.
 */
using System.Web;

namespace Dorbebex.Test {
	public class HttpHandler : IHttpHandler {
		public void ProcessRequest(HttpContext context) {
			System.Diagnostics.EventLog.WriteEntry(GetType().Name + "ProcessRequest", context.Request.Path);

			string path = context.Request.Path;
			int lastSlash = path.LastIndexOf('/');
			// For "/app/acme/home.htm", lastSlash is 9 and companySlash is 4, giving basePath
			// "/app" and companyPage "acme/home.htm".
			int companySlash = path.LastIndexOf('/', lastSlash-1);
			string basePath = path.Substring(0, companySlash);
			string companyPage = path.Substring(companySlash+1, path.Length-companySlash-1);

			string[] parts = companyPage.Split('/');
			string company = parts[0];
			string page = parts[1];

			page = System.IO.Path.GetFileNameWithoutExtension(page);

			// Server.Transfer keeps the same HttpContext, so the .aspx page can read this entry.
			context.Items.Add("company", company);
			context.Server.Transfer(basePath + "/" + page + ".aspx");
		}

		public bool IsReusable {
			get { return true; }
		}
	}
}
