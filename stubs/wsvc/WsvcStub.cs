// Stand-in for the account, activation and billing web services and the stats server that the
// library calls; not the real services. It answers each SOAP call of the two proxies in
// src/com/backup/ from its data file (data.xml) and the request, and appends each stats call to a
// file. Billing always answers unpaid.
//
// mono WsvcStub.exe PORT DATA-FILE STATS-FILE   (listens on http://127.0.0.1:PORT/)
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Text;
using System.Xml;

namespace Velbeza.Stubs
{
    class WsvcStub
    {
        const string Ns = "http://wsvc.example/";

        // ActivationWsvcs.ErrorCode
        const int DB_RETURN_SUCCESS = 0;
        const int AUTH_FAILED = 1;
        const int REFERENCEID_EXISTS_CODE = 2;
        const int REFERENCEID_DOES_NOT_EXIST_CODE = 4;
        const int WS_AUTH_FAILED = 6;
        const int ECOMM_TRANS_FAILED = 14;

        XmlDocument data = new XmlDocument();
        string statsFile;
        string url;

        static void Main(string[] args)
        {
            WsvcStub stub = new WsvcStub();
            stub.data.Load(args[1]);
            stub.statsFile = args[2];
            stub.url = "http://127.0.0.1:" + args[0] + "/";
            HttpListener listener = new HttpListener();
            listener.Prefixes.Add(stub.url);
            listener.Start();
            Console.WriteLine("listening on " + stub.url);
            while (true)
            {
                HttpListenerContext context = listener.GetContext();
                try
                {
                    stub.Answer(context);
                }
                catch (Exception e)
                {
                    Console.WriteLine(e);
                    context.Response.StatusCode = 500;
                }
                context.Response.Close();
            }
        }

        void Answer(HttpListenerContext context)
        {
            if (context.Request.Url.AbsolutePath == "/stats")
            {
                File.AppendAllText(statsFile, context.Request.Url.Query.TrimStart('?') + "\n");
                return;
            }

            XmlDocument request = new XmlDocument();
            request.Load(context.Request.InputStream);
            XmlElement call = (XmlElement)request.DocumentElement["Body", "http://schemas.xmlsoap.org/soap/envelope/"].FirstChild;
            XmlElement req = (XmlElement)call.FirstChild;
            StringBuilder result = new StringBuilder();

            if (!Authorised(req))
            {
                Add(result, "ReturnCode", WS_AUTH_FAILED);
            }
            else
            {
                switch (call.LocalName)
                {
                    case "AuthenticateUser":
                    case "ChangePassword":
                        ChangePassword(req, result, call.LocalName == "ChangePassword");
                        break;
                    case "GetLinks":
                        GetLinks(req, result);
                        break;
                    case "GetInfo":
                        GetInfo(req, result);
                        break;
                    case "GetCountries":
                        Add(result, "ReturnCode", DB_RETURN_SUCCESS);
                        Countries(result);
                        break;
                    case "GetTsandCs":
                        XmlElement terms = data.DocumentElement["terms"];
                        Add(result, "ReturnCode", DB_RETURN_SUCCESS);
                        Add(result, "TsandCs", terms.InnerText);
                        Add(result, "SDEULAURL", terms.GetAttribute("eula"));
                        Add(result, "SDPrivacyURL", terms.GetAttribute("privacy"));
                        Add(result, "SDTermsURL", terms.GetAttribute("terms"));
                        break;
                    case "ValidateReferenceID":
                        ValidateReferenceID(req, result);
                        break;
                    case "CreateAccount":
                    case "UpgradeAccount":
                    case "RenewAccount":
                        // Billing is not had here: every payment is refused.
                        Add(result, "ReturnCode", ECOMM_TRANS_FAILED);
                        Add(result, "ReturnString", "The payment was not accepted.");
                        Add(result, "Screen", "Billing");
                        result.Append("<ErrorField><string>CardNumber</string></ErrorField>");
                        break;
                    default:
                        context.Response.StatusCode = 404;
                        return;
                }
            }

            string body = "<?xml version=\"1.0\" encoding=\"utf-8\"?>"
                + "<soap:Envelope xmlns:soap=\"http://schemas.xmlsoap.org/soap/envelope/\"><soap:Body>"
                + "<" + call.LocalName + "Response xmlns=\"" + Ns + "\"><" + call.LocalName + "Result>"
                + result + "</" + call.LocalName + "Result></" + call.LocalName + "Response></soap:Body></soap:Envelope>";
            byte[] bytes = Encoding.UTF8.GetBytes(body);
            context.Response.ContentType = "text/xml; charset=utf-8";
            context.Response.ContentLength64 = bytes.Length;
            context.Response.OutputStream.Write(bytes, 0, bytes.Length);
        }

        static string Text(XmlElement parent, string name)
        {
            XmlElement child = Child(parent, name);
            return (child == null) ? "" : child.InnerText;
        }

        static XmlElement Child(XmlElement parent, string name)
        {
            foreach (XmlNode node in parent.ChildNodes)
            {
                // A field in another namespace is not the service's, so it is not read.
                if (node.LocalName == name && node.NamespaceURI == Ns)
                {
                    return (XmlElement)node;
                }
            }
            return null;
        }

        static void Add(StringBuilder result, string name, object value)
        {
            result.Append("<" + name + ">" + System.Security.SecurityElement.Escape(value.ToString()) + "</" + name + ">");
        }

        bool Authorised(XmlElement req)
        {
            XmlElement auth = Child(req, "AuthPackage");
            if (auth == null)
            {
                return false;
            }
            foreach (XmlElement client in data.DocumentElement.SelectNodes("client"))
            {
                if (client.GetAttribute("user") == Text(auth, "AuthUsername")
                    && client.GetAttribute("domain") == Text(auth, "AuthDomain")
                    && client.GetAttribute("password") == Text(auth, "AuthPassword"))
                {
                    return true;
                }
            }
            return false;
        }

        XmlElement Account(string attribute, string value)
        {
            foreach (XmlElement account in data.DocumentElement.SelectNodes("account"))
            {
                if (account.GetAttribute(attribute) == value)
                {
                    return account;
                }
            }
            return null;
        }

        static string Hex(string base64)
        {
            return BitConverter.ToString(Convert.FromBase64String(base64)).Replace("-", "").ToLowerInvariant();
        }

        void ChangePassword(XmlElement req, StringBuilder result, bool change)
        {
            XmlElement account = Account("referenceid", Text(req, "ReferenceID"));
            int code;
            if (account == null || account.GetAttribute("serviceid") != Text(req, "ServiceID"))
            {
                code = REFERENCEID_DOES_NOT_EXIST_CODE;
            }
            else if (account.GetAttribute("passkey") != Hex(Text(req, "PassKey")))
            {
                code = AUTH_FAILED;
            }
            else
            {
                if (change)
                {
                    account.SetAttribute("passkey", Hex(Text(req, "NewPassKey")));
                }
                code = DB_RETURN_SUCCESS;
            }
            Add(result, "ReturnCode", code);
        }

        void GetLinks(XmlElement req, StringBuilder result)
        {
            XmlElement links = (XmlElement)data.DocumentElement.SelectSingleNode("links[@region='" + Text(req, "CCode").Replace("'", "") + "']");
            if (links == null)
            {
                links = (XmlElement)data.DocumentElement.SelectSingleNode("links[@region='']");
            }
            Add(result, "ReturnCode", DB_RETURN_SUCCESS);
            Add(result, "ForgotPasswordLink", links.GetAttribute("forgot"));
            Add(result, "LearnLink", links.GetAttribute("learn"));
            Add(result, "PrivacyLink", links.GetAttribute("privacy"));
            Add(result, "ActivationLink", links.GetAttribute("activation"));
        }

        void Countries(StringBuilder result)
        {
            result.Append("<Country>");
            foreach (XmlElement country in data.DocumentElement.SelectNodes("country"))
            {
                result.Append("<Country>");
                Add(result, "CountryCode", country.GetAttribute("code"));
                result.Append("</Country>");
            }
            result.Append("</Country>");
        }

        /// <summary>
        /// A known account is offered its next transaction (upgrade or renewal); any other
        /// machine registers.
        /// </summary>
        void GetInfo(XmlElement req, StringBuilder result)
        {
            XmlElement account = Account("serviceid", Text(req, "ServiceID"));
            Add(result, "ReturnCode", DB_RETURN_SUCCESS);
            Add(result, "ReturnString", "");
            Add(result, "TransactionType", account != null ? account.GetAttribute("transaction") : "POS-Registration");
            result.Append("<Culture>");
            Add(result, "WSVCURL", url + "uswsvc/Service.asmx");
            result.Append("</Culture><Package>");
            foreach (XmlElement package in data.DocumentElement.SelectNodes("package"))
            {
                result.Append("<Package />");
            }
            result.Append("</Package>");
            if (account != null)
            {
                result.Append("<CurrentPackage />");
            }
            Countries(result);
        }

        void ValidateReferenceID(XmlElement req, StringBuilder result)
        {
            string referenceId = Text(req, "ReferenceID");
            XmlElement account = Account("referenceid", referenceId);
            if (account == null)
            {
                Add(result, "ReturnCode", DB_RETURN_SUCCESS);
                Add(result, "UserTypeID", 1);
                return;
            }
            Add(result, "ReturnCode", REFERENCEID_EXISTS_CODE);
            Add(result, "UserTypeID", account.GetAttribute("usertype"));
            // Two free ids made from the taken one.
            result.Append("<Suggestions>");
            int found = 0;
            for (int i = 1; found < 2; i++)
            {
                if (Account("referenceid", referenceId + i) == null)
                {
                    Add(result, "string", referenceId + i);
                    found++;
                }
            }
            result.Append("</Suggestions>");
        }
    }
}
