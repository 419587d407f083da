/*
 * Sends a password change for the configured account to the web service and returns the service's
 * numeric return code unchanged.
 */
using System;
using System.Windows.Forms;
using Velbeza.Shared;
using Velbeza.Shared.com.backup.wsvcsolvimex;

namespace Velbeza.Shared
{
	public class AccountWsvcsSolvimex
	{
		public static int ChangePassword(string oldPassword, string newPassword)
		{
			Service svc = new Service();
			ChangePasswordRequest req = new ChangePasswordRequest();

	
			svc.Url = Config.WsvcUrl;
			// Convert.ToInt32 throws if the configured account id is not numeric, before any
			// request is sent.
			req.ServiceID = Convert.ToInt32(Config.GetAccountId());
			req.ReferenceID = Config.Username;
			req.VendorID = Config.SolvimexVendorId;
			req.AuthPackage = new AuthPackage();
			req.AuthPackage.AuthUsername = Config.WsvcSolvimexAuthUser;
			req.AuthPackage.AuthDomain = Config.WsvcSolvimexAuthDomain;
			req.AuthPackage.AuthPassword = Config.WsvcSolvimexAuthPassword;

			// Each password goes through BackupUtils.Md5AsByteArray, and only the resulting bytes
			// are set on the request.
			req.PassKey = BackupUtils.Md5AsByteArray( oldPassword );
			req.NewPassKey = BackupUtils.Md5AsByteArray( newPassword );

			// Exceptions from this call are not caught here and reach the caller.
			ChangePasswordResponse resp = svc.ChangePassword(req);
			return resp.ReturnCode;
		}	

	}
}
