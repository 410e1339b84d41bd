// Stand-in for the outside reporting service that 005_Melsario's SOAP proxy (CommandWebService)
// calls: not the maker's code. SOAP 1.1, document/literal wrapped, namespace
// http://www.melsario.com/, over HttpListener on 127.0.0.1. It answers from its own state (users,
// their spaces and the spaces' subject areas): Login checks a user's password and issues a token,
// every other operation checks its token and answers for that user's spaces; a report export is
// built from the request and fetched by its export token. Errors come back as SOAP faults.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Text;
using System.Threading;
using System.Xml.Linq;

namespace MelsarioService
{
    public class User
    {
        public string UserName { get; set; }
        public string Password { get; set; }
    }

    public class Space
    {
        public string ID { get; set; }
        public string Name { get; set; }
        public string Owner { get; set; }
        public Dictionary<string, string> SubjectAreas { get; set; } = new Dictionary<string, string>();
    }

    public class State
    {
        public List<User> Users { get; set; } = new List<User>();
        public List<Space> Spaces { get; set; } = new List<Space>();
    }

    public class CommandService
    {
        private static readonly XNamespace Soap = "http://schemas.xmlsoap.org/soap/envelope/";
        private static readonly XNamespace Ns = "http://www.melsario.com/";

        private readonly State state;
        private readonly HttpListener listener = new HttpListener();
        private readonly Dictionary<string, string> sessions = new Dictionary<string, string>();
        private readonly Dictionary<string, string> exports = new Dictionary<string, string>();

        public CommandService(State state, int port)
        {
            this.state = state;
            listener.Prefixes.Add("http://127.0.0.1:" + port + "/");
        }

        public void Start()
        {
            listener.Start();
            new Thread(Serve) { IsBackground = true }.Start();
        }

        public void Stop()
        {
            listener.Close();
        }

        private void Serve()
        {
            while (true)
            {
                HttpListenerContext context;
                try { context = listener.GetContext(); }
                catch (Exception) { return; }
                ThreadPool.QueueUserWorkItem(_ => Handle(context));
            }
        }

        private void Handle(HttpListenerContext context)
        {
            XElement body;
            try
            {
                XElement call = XDocument.Load(context.Request.InputStream).Root.Element(Soap + "Body").Elements().First();
                lock (state)
                    body = Answer(call.Name.LocalName, call);
            }
            catch (Exception e)
            {
                context.Response.StatusCode = 500;
                body = new XElement(Soap + "Fault",
                    new XElement("faultcode", e is FaultException ? "soap:Client" : "soap:Server"),
                    new XElement("faultstring", e.Message), new XElement("detail"));
            }
            byte[] bytes = Encoding.UTF8.GetBytes(new XDocument(new XElement(Soap + "Envelope",
                new XAttribute(XNamespace.Xmlns + "soap", Soap), new XElement(Soap + "Body", body))).ToString());
            context.Response.ContentType = "text/xml; charset=utf-8";
            context.Response.ContentLength64 = bytes.Length;
            context.Response.OutputStream.Write(bytes, 0, bytes.Length);
            context.Response.Close();
        }

        private XElement Answer(string operation, XElement call)
        {
            Func<string, string> arg = name => (string)call.Element(Ns + name);
            if (operation == "Login")
            {
                User user = state.Users.FirstOrDefault(u => u.UserName == arg("username") && u.Password == arg("password"));
                if (user == null)
                    throw new FaultException("Invalid user name or password");
                string token = Guid.NewGuid().ToString("N");
                sessions[token] = user.UserName;
                return Response(operation, token);
            }

            string userName;
            if (arg("token") == null || !sessions.TryGetValue(arg("token"), out userName))
                throw new FaultException("Invalid token");
            List<Space> spaces = state.Spaces.Where(s => s.Owner == userName).ToList();
            Func<Space> space = () => spaces.FirstOrDefault(s => s.ID == (arg("spaceID") ?? arg("spaceId")))
                ?? throw new FaultException("No space " + (arg("spaceID") ?? arg("spaceId")));

            switch (operation)
            {
                case "Logout":
                    sessions.Remove(arg("token"));
                    return Response(operation, null);
                case "listSpaces":
                    return Response(operation, spaces.Select(s => new XElement(Ns + "UserSpace",
                        new XElement(Ns + "Name", s.Name), new XElement(Ns + "ID", s.ID), new XElement(Ns + "Owner", s.Owner))));
                case "getSubjectAreaDescription":
                    string description;
                    if (!space().SubjectAreas.TryGetValue(arg("name"), out description))
                        throw new FaultException("No subject area " + arg("name"));
                    return Response(operation, description);
                case "deleteSubjectArea":
                    if (!space().SubjectAreas.Remove(arg("name")))
                        throw new FaultException("No subject area " + arg("name"));
                    return Response(operation, null);
                case "exportReportToPNG":
                case "exportReportToPDF":
                case "exportReportToPPT":
                case "exportReportToXLS":
                case "exportReportToCSV":
                case "exportReportToRTF":
                    var export = new StringBuilder();
                    export.AppendFormat("{0} export of {1} in space {2}", operation.Substring("exportReportTo".Length), arg("reportPath"), space().Name);
                    if (arg("page") != null)
                        export.AppendFormat(", page {0} at zoom {1}", arg("page"), arg("zoomFactor"));
                    foreach (XElement filter in call.Elements(Ns + "reportFilters").Elements(Ns + "Filter"))
                        export.AppendFormat("; where {0} {1} {2}", (string)filter.Element(Ns + "Column"), (string)filter.Element(Ns + "Operator"), (string)filter.Element(Ns + "Value"));
                    string exportToken = Guid.NewGuid().ToString("N");
                    exports[exportToken] = export.ToString();
                    return Response(operation, exportToken);
                case "getExportData":
                    string data;
                    if (!exports.TryGetValue(arg("exportToken") ?? "", out data))
                        throw new FaultException("No export " + arg("exportToken"));
                    return Response(operation, data);
                default:
                    throw new FaultException("Operation " + operation + " is not served here");
            }
        }

        private static XElement Response(string operation, object result)
        {
            var response = new XElement(Ns + (operation + "Response"));
            if (result != null)
                response.Add(new XElement(Ns + (operation + "Result"), result));
            return response;
        }
    }

    public class FaultException : Exception
    {
        public FaultException(string message) : base(message)
        {
        }
    }
}
