/*
 * Wraps two calls to the account web service: changing the password and fetching the regional set
 * of links. Each method builds a new Service pointed at Config.WsvcUrl and sends the same
 * AuthPackage credentials from Config. Any exception becomes return code 1; otherwise the
 * service's ReturnCode is passed through. ChangePassword is static, while GetLinks stores its
 * results in the instance's public fields.
 */
using System;
using System.Windows.Forms;
using Velbeza.Shared.com.backup.uswsvcdell;
using System.Security.Cryptography;
using System.Management;


namespace Velbeza.Shared
{
    public class AccountWsvcs
    {

        /// <summary>
        /// Set only by GetLinks, and only when the service returns 0; until then they keep their
        /// earlier values, which are null on a new instance.
        /// </summary>
        public String ForgotPasswordLink;
        public String LearnLink;
        public String PrivacyLink;
        public String ActivationLink;

        /// <summary>
        /// Changes the customer's password
        /// </summary>
        /// <param name="oldPassword"></param>
        /// <param name="newPassword"></param>
        /// <returns></returns>
        public static int ChangePassword(string oldPassword, string newPassword)
        {
            Service svc = new Service();
            ChangePasswordRequest request = new ChangePasswordRequest();
            //find our url
            svc.Url = Config.WsvcUrl;
            request.Lang = Shared.SysUtils.CurrentCultureInfo();
            //populate the request object
            request.ServiceID = Convert.ToInt32(Velbeza.Shared.Config.GetAccountId());
            request.ReferenceID = Shared.Config.Username;
            request.VendorID = Shared.Config.VendorId;

            request.AuthPackage = new AuthPackage();
            request.AuthPackage.AuthUsername = Shared.Config.WsvcAuthUser;
            request.AuthPackage.AuthDomain = Shared.Config.WsvcAuthDomain;
            request.AuthPackage.AuthPassword = Shared.Config.WsvcAuthPassword;

            // Both passwords go into the request as MD5 digests in byte arrays.
            request.PassKey = BackupUtils.Md5AsByteArray(oldPassword);
            request.NewPassKey = BackupUtils.Md5AsByteArray(newPassword);

            ChangePasswordResponse resp;
            try
            {
                resp = svc.ChangePassword(request);
            }
            catch (Exception)
            {
                // Any exception from the call, such as a network failure, is reported as 1 and not
                // rethrown.
                return 1;
            }

            return resp.ReturnCode;
        }

        public Int32 GetLinks()
        {
            Service svc = new Service();
            svc.Url = Config.WsvcUrl;

            GetLinksRequest request = new GetLinksRequest();
            request.CCode = Shared.SysUtils.CurrentRegionInfo();

            request.AuthPackage = new AuthPackage();
            request.AuthPackage.AuthUsername = Shared.Config.WsvcAuthUser;
            request.AuthPackage.AuthDomain = Shared.Config.WsvcAuthDomain;
            request.AuthPackage.AuthPassword = Shared.Config.WsvcAuthPassword;

            // Resp is assigned here so the final return can read it; if the call throws, the
            // method returns 1 first.
            GetLinksResponse resp = new GetLinksResponse();
            try
            {
                resp = svc.GetLinks(request);

                // A non-zero code leaves the link fields unchanged, but that code is still
                // returned.
                if (resp.ReturnCode == 0)
                {
                    //load the properties
                    ForgotPasswordLink = resp.ForgotPasswordLink;
                    LearnLink = resp.LearnLink;
                    PrivacyLink = resp.PrivacyLink;
                    ActivationLink = resp.ActivationLink;
                }
            }
            catch (Exception)
            {
                return 1;
            }

            return resp.ReturnCode;
        }
    }
}
