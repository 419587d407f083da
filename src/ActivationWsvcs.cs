using System;
using System.Configuration;
using Velbeza.Shared;
using Velbeza.Shared.com.backup.uswsvcdell;

namespace Velbeza.Shared
{
	/// <summary>
	/// Wraps the activation web service and keeps the state from GetInfo that later calls reuse.
	/// The usual order is GetInfo (or GetCountryList), ValidateRefrenceId, GetTandCs, then
	/// CreateOrUpgradeAccount.
	/// </summary>
	public class ActivationWsvcs
	{
     
		/// <summary>
		/// Values match the integer ReturnCode sent by the server. A code that is not listed still
		/// casts to this type without error.
		/// </summary>
		public enum ErrorCode
		{
			DB_RETURN_SUCCESS			    = 0,
			AUTH_FAILED					    = 1,
			REFERENCEID_EXISTS_CODE		    = 2,
			INSERT_USER_FAILED_CODE		    = 3,
			REFERENCEID_DOES_NOT_EXIST_CODE = 4,
			GET_SERVICEID_FAILED_CODE	    = 5,
			WS_AUTH_FAILED				    = 6,
			GET_USER_FAILED				    = 7,
			NO_STATS_EXIST				    = 8,
			INSERT_ADDRESS_FAILED			= 9,
			SERVICE_TAG_EXISTS				= 10,
			INVALID_PACKAGE					= 11,
            UNEXPECTED_ERROR_OCCURRED       = 12,
            // Added new EComm Error codes
            ECOMM_TRANS_SUCCESS             = 13,
            ECOMM_TRANS_FAILED              = 14,
            ECOMM_OH_SHIT                   =15
        }

		/// <value>
		/// Lists all the acceptable user types.  The user types are a member of the 
		/// DSOEModel object.
		/// </value>
		public enum UserType
		{
			Consumer		=	1,
			Vostro			=	2,
			Migration		= 	3,
			ConMig			= 	4,
			VosMig			=	5
		}

  
		/// ******** Private member variables.  ********

		/// <value>
		/// Authentication object to be used for each call to the web service.
		/// </value>
		private AuthPackage		auth;

		/// <value>
		/// Service used to access the activation web service.
		/// </value>
		private Service			svc;

		/// <value>
		/// The return code as received by the laast call to the web service.
		/// </value>
		private int lastReturnCode;

		/// <value>
		/// The return string (human readable version of lastReturnCode) as received
		/// by the last call to the web service.
		/// </value>
		private string lastReturnString;


		/// <value>
		/// Holds the type of the current user as defined by UserTypes.  The type is
		/// the id given by an entry in the Users table.  Set by calling the 
		/// ValidateReferenceID web service.
		/// </value>
		private UserType currUserType;


		/// <value>
		///	The list of cards as fetched by the GetInfo call.
		/// </value>
		private Card[]		cards;

		/// <value>
		/// The list of US States as fetched by the GetInfo call.
		/// </value>
		private State[]		states;


		/// <value>
		///	An array of all the valid packages for the existing user.  Used only if the
		///	currUserType is Consumer
		/// </value>
		private Package[]	packages;

		private Package		selectedPackage;

		private Package		currentPackage;

		private BillToPackage		billingInformation;

		private CardPackage		cardInformation;

		private UserPackage		userInformation;

		private string			transactionType;

		private CulturePackage	culture;

		public string			EulaUrl;

		public string			PrivacyUrl;

		public string			TermsUrl;
		
		/// <value>
		/// Array of all countries that we can set countryCode to
		/// </value>
		private Country[]		countries;

		/// <value>
		/// Default country to set countryCode to
		/// </value>
		private Country			selectedCountry;
		
		private string[]		errorFields;

		public string			ErrorString;

		/// ******** Public variables used.  ********
		public UserType CurrUserType
		{
			get { return this.currUserType; } 
		}

		public Card[] Cards
		{
			get { return this.cards; }
		}


		public State[] States
		{
			get { return this.states; }
		}


		public Package[] Packages
		{
			get { return this.packages; }
		}

		public Package SelectedPackage
		{
			get { return this.selectedPackage; }
			set { this.selectedPackage = value; }
		}

		public Package CurrentPackage
		{
			get { return this.currentPackage; }
			set { this.currentPackage = value; }
		}

        public BillToPackage BillingInformation
        {
            get { return this.billingInformation; }
            set { this.billingInformation = value; }
        }

        public CardPackage CardInformation
        {
            get { return this.cardInformation; }
            set { this.cardInformation = value; }
        }

        public UserPackage UserInformation
        {
            get { return this.userInformation; }
            set { this.userInformation = value; }
        }

        public string TransactionType
        {
            get { return this.transactionType; }
            set { this.transactionType = value; }
        }

        public CulturePackage Culture
        {
            get { return this.culture; }
            set { this.culture = value; }
        }


		/// <value>
		/// Gets the list of countries associated with this object.
		/// </value>
		public Country[] Contries
		{
			get { return this.countries; }
		}


		/// <value>
		/// Gets and sets the Country object that is currently selected.
		/// </value>
		public Country SelectedCountry
		{
			get { return this.selectedCountry; }
			set { this.selectedCountry = value; }
		}


		public string[] ErrorFields
		{
			get { return this.errorFields; }
		}


		/// <summary>
		/// Checks to see if the transaction is an upgrade.
		/// </summary>
		/// <returns>Boolean - if this.TransactionType is upgrade.</returns>
		public bool IsUpgradeOrRenewal()
		{
			// Exact, case-sensitive match; false when TransactionType is still null.
			return (this.TransactionType == "Upgrade" || this.TransactionType == "Renewal");
		}


		/// <summary>
		/// Constructor, simply sets up auth and svc objects.
		/// </summary>
		public ActivationWsvcs()
		{
			//Set up our authPackage
			this.auth = new com.backup.uswsvcdell.AuthPackage();
			this.auth.AuthUsername = Config.WsvcAuthUser;
			this.auth.AuthDomain = Config.WsvcAuthDomain;
			this.auth.AuthPassword = Config.WsvcAuthPassword;	
		
			//Set up our service
			this.svc = new Service();
			this.svc.Url = Config.WsvcUrl;	
		}


		/// <summary>
		/// If the server can't give us an error string - instead it just gives us
		/// an error code - decode that code here!
		/// </summary>
		/// <param name="code">The ErrorCode which should be converted to a string.</param>
		/// <returns>String representation of the given ErrorCode.</returns>
		public string GetErrorString(ErrorCode code)
		{
			switch(code)
			{
				case ErrorCode.DB_RETURN_SUCCESS:
					return WsvcStrings.DB_RETURN_SUCCESS;
				case ErrorCode.AUTH_FAILED:
					return WsvcStrings.AUTH_FAILED;
				case ErrorCode.REFERENCEID_EXISTS_CODE:
					return WsvcStrings.REFERENCEID_EXISTS_CODE;
				case ErrorCode.INSERT_USER_FAILED_CODE:
					return WsvcStrings.INSERT_USER_FAILED_CODE;
				case ErrorCode.REFERENCEID_DOES_NOT_EXIST_CODE:
					return WsvcStrings.REFERENCEID_DOES_NOT_EXIST_CODE;
				case ErrorCode.GET_SERVICEID_FAILED_CODE:
					return WsvcStrings.GET_SERVICEID_FAILED_CODE;
				case ErrorCode.WS_AUTH_FAILED:
					return WsvcStrings.WS_AUTH_FAILED;
				case ErrorCode.GET_USER_FAILED:
					return WsvcStrings.GET_USER_FAILED;
				case ErrorCode.NO_STATS_EXIST:
					return WsvcStrings.NO_STATS_EXIST;
				case ErrorCode.INSERT_ADDRESS_FAILED:
					return WsvcStrings.INSERT_ADDRESS_FAILED;
				case ErrorCode.SERVICE_TAG_EXISTS:
					return WsvcStrings.SERVICE_TAG_EXISTS;
				case ErrorCode.INVALID_PACKAGE:
					return WsvcStrings.INVALID_PACKAGE;
				case ErrorCode.UNEXPECTED_ERROR_OCCURRED:
                    return WsvcStrings.UNEXPECTED_ERROR_OCCURRED;
				// Also covers 13 to 15 and any undefined code, which all map to UnknownError.
				default:
					return WsvcStrings.UnknownError;
			}
		}


		/// <summary>
		/// Performs the get info call to the server. If successful members in this
		/// object will be set.
		/// </summary>
		/// <returns>ErrorCode representing the result of the operation.</returns>
		public ErrorCode GetInfo()
		{			
			try
			{
                //Create and populate our request object
			    GetInfoRequest req = new GetInfoRequest();
			    req.AuthPackage = auth;
			    req.Lang = SysUtils.CurrentCultureInfo();

			    // selectedCountry is set only by the caller or when an earlier call got back
			    // exactly one country.
			    if(this.selectedCountry != null)
                    req.Locale = this.selectedCountry.CountryCode;
			    else
                    // Assume the server code for this locale, should always be valid card for EMEA
				    req.Locale = BackupUtils.GetLocale();

                // Always sent as Consumer, whatever currUserType holds.
                req.UserTypeID = (int)UserType.Consumer;
			    req.ServiceID = Config.GetAccountIdInt();
			
			    //Unregistered machines do not have a DSOE selected package id,
			    //Registered machines do. This is for the scripting installer.
                if( !Config.IsMachineActivated )
				    req.DSOE = BackupUtils.GetPackage();
			    else
				    req.DSOE = "";

			    // The encoded tag, not the raw one, is copied into userInformation.ServiceTag
			    // below.
			    req.ServiceTag = BackupUtils.TacoEncode(BackupUtils.GetServiceTag());

				//Make the call and get the result
				GetInfoResponse resp = svc.GetInfo(req);

                // a non-zero return code is a failure
                if (resp.ReturnCode != 0)
                {
                    // Returns before any member is touched, so the state from an earlier call
                    // stays. userInformation stays null if no call has succeeded yet.
                    return (ErrorCode)resp.ReturnCode;
                    
                }
				//Fill in the appropriate members
				this.TransactionType	= resp.TransactionType;
				this.BillingInformation	= resp.BillInfo;
				this.CardInformation	= resp.CardInfo;
				this.Culture			= resp.Culture;
				this.cards				= resp.Card;
				// If the server sends no package array, the Length check below throws. The catch
				// then reports UNEXPECTED_ERROR_OCCURRED even though members above were already
				// overwritten.
				this.packages			= resp.Package;
				this.currentPackage		= resp.CurrentPackage;
				this.states				= resp.State;
				this.lastReturnCode		= resp.ReturnCode;
				this.lastReturnString	= resp.ReturnString;
				this.countries			= resp.Country;

				// If the user is registering, the culture url will give us the correct url.
				try {
					// Throws for a null or malformed URL, or when Culture is null. The bare catch
					// then keeps the configured URL. Otherwise every later call on this object
					// goes to the returned URL.
					new Uri(resp.Culture.WSVCURL);
					svc.Url = resp.Culture.WSVCURL;
				} catch {
					// Url is no good don't use it
				}
				

				//All packages are cool
				if(this.packages.Length == 1)
					this.SelectedPackage = this.packages[0];

				//All countries are cool
				if(this.countries != null){
					// Only a single country is auto-selected; with several, the caller must pick
					// one.
					if(this.countries.Length == 1)
						this.SelectedCountry = this.countries[0];
				}
				else{
					//No countries given, fall back to the locale of the request
					this.countries = new Country[]{new Country()};
					// With no list from the server, one entry is built from the locale just sent,
					// so SelectedCountry is never null after a success.
					this.countries[0].CountryCode = req.Locale;
					this.SelectedCountry = this.countries[0];
				}

				//Make sure the billindInformation object is not null
				if(this.billingInformation == null)
					this.billingInformation = new BillToPackage();

				//Make the cardInformation object is not null
				if(this.cardInformation == null)
					this.cardInformation = new CardPackage();

				//Make sure the UserPackage is not null
				if(this.userInformation == null)
				{
					// Built only when null, so a repeated GetInfo keeps the earlier ReferenceID
					// and does not refresh ServiceID, ServiceTag or DSOE.
					this.userInformation = new UserPackage();
					this.userInformation.ServiceID		= req.ServiceID;
					this.userInformation.ServiceTag		= req.ServiceTag;
					this.userInformation.DSOE			= req.DSOE;
					this.userInformation.VendorID		= "DELLB1";
				}

                // ReturnCode is 0 here, so this is always DB_RETURN_SUCCESS.
                return (ErrorCode)resp.ReturnCode;
                
			}
			catch(Exception e)
			{
				SysUtils.EventLogger("Web Service Error: " + e.ToString());
                // Any exception becomes code 12, so callers cannot tell a transport failure from
                // the server itself returning 12.
                return ErrorCode.UNEXPECTED_ERROR_OCCURRED;
			}			
		}


        /// <summary>
		/// Performs the get countries call to the server which is only called if GetInfo fails.
		/// </summary>
		/// <returns>ErrorCode representing the result of the operation.</returns>
		public ErrorCode GetCountryList()
		{			
			try
			{
				//Create and populate our request object
				GetCountriesRequest req = new GetCountriesRequest();
				req.AuthPackage = auth;
				req.Lang = SysUtils.CurrentCultureInfo();

				//Make the call and get the result
				GetCountriesResponse resp = svc.GetCountries(req);

				//Fill in the appropriate members
				this.countries			= resp.Country;

				//All countries are cool
				if(this.countries != null && this.countries.Length == 1)
					this.SelectedCountry = this.countries[0];

                // countries is replaced before ReturnCode is looked at. A null list leaves
                // SelectedCountry unchanged.
                return (ErrorCode)resp.ReturnCode;
			}
			catch(Exception e)
			{
				SysUtils.EventLogger("Web Service Error: " + e.ToString());
				return ErrorCode.UNEXPECTED_ERROR_OCCURRED;
			}			
		}	


		/// <summary>
		/// Performs the get terms and conditions call to the server.
		/// </summary>
		/// <param name="termsString">Out paramer will be set with the contents of the TsandCs XML file.</param>
		/// <returns>ErrorCode which represents the result of the operation.</returns>
		public ErrorCode GetTandCs(out string termsString)
		{
			try
			{
				//Create and populate our request object
				GetTsandCsRequest req = new GetTsandCsRequest();
				req.AuthPackage = auth;
				req.Lang = SysUtils.CurrentCultureInfo();
				// Null when GetInfo returned several packages and none was chosen.
				req.Package = this.SelectedPackage;


				//Make the call and get the result
				GetTsandCsResponse resp = svc.GetTsandCs(req);

				//Fill in the appropriate members
				termsString = resp.TsandCs;
				this.EulaUrl = resp.SDEULAURL;
				this.PrivacyUrl = resp.SDPrivacyURL;
				this.TermsUrl = resp.SDTermsURL;

                return (ErrorCode)resp.ReturnCode;
			}
			catch(Exception e)
			{
				SysUtils.EventLogger("Web Service Error: " + e.ToString());
				termsString = "";
				// All three URLs fall back to the same app setting, which is null if the key is
				// absent.
				this.EulaUrl = ConfigurationSettings.AppSettings["UrlDataSafe"];
				this.PrivacyUrl = ConfigurationSettings.AppSettings["UrlDataSafe"];
				this.TermsUrl = ConfigurationSettings.AppSettings["UrlDataSafe"];
				return ErrorCode.UNEXPECTED_ERROR_OCCURRED;
			}
		}


		/// <summary>
		/// Calls validate reference id on the server, if succeeds the user type will be set properly.
		/// </summary>
		/// <param name="refId">The users id.</param>
		/// <returns>The ErrorCode representing the result of the operation.</returns>
		public ErrorCode ValidateRefrenceId(string refId, out string[] suggestions)
		{
			// userInformation exists only after a successful GetInfo. If it is null, the first
			// statement throws and the catch returns UNEXPECTED_ERROR_OCCURRED.
			try
			{
				//Create and populate our request object
				userInformation.ReferenceID = refId;
				ValidateReferenceIDRequest req = new ValidateReferenceIDRequest();			
				req.Lang = SysUtils.CurrentCultureInfo();
				req.AuthPackage = auth;
				req.ReferenceID = refId;

				//Make the call and get the result
				ValidateReferenceIDResponse resp = svc.ValidateReferenceID(req);

				//Fill in the appropriate members
				this.currUserType = (UserType)resp.UserTypeID;
				// currUserType is taken even when ReturnCode reports failure. A UserTypeID outside
				// 1 to 5 is stored as an undefined enum value.
				suggestions = resp.Suggestions;

                //Return the error code
                return (ErrorCode)resp.ReturnCode;
			}
			catch(Exception e)
			{
				SysUtils.EventLogger("Web Service Error: " + e.ToString());
                
				// On failure, callers get an array of length 1 holding an empty string, not an
				// empty array.
				suggestions = new string[]{""};
				return ErrorCode.UNEXPECTED_ERROR_OCCURRED;
			}
		}


		/// <summary>
		/// Determines the transaction type based on TransactionType, and then
		/// calls the appropriate methods.
		/// </summary>
		/// <param name="returnString">this is an out value</param>
		/// <param name="targetScreen">this is an out value</param>
		/// <returns>ErrorCode representing the result of the operation.</returns>
		public ErrorCode CreateOrUpgradeAccount(out string returnString, out string targetScreen)
		{
			returnString = "";
			targetScreen = "";
			ErrorCode ret;
			// Exact, case-sensitive match. A null TransactionType (GetInfo not yet successful) or
			// an unknown one takes the default branch.
			switch(this.TransactionType)
			{
				case "POS-Registration":
					ret = this.CreateAccount(out returnString, out targetScreen);
					break;
				case "APOS-Registration":
					ret = this.CreateAccount(out returnString, out targetScreen);
					break;
				case "Upgrade":
					ret = this.UpgradeAccount(out returnString, out targetScreen);
					break;
				case "Renewal":
					ret = this.RenewAccount(out returnString, out targetScreen);
					break;
				case "POS-Upsell":
					ret = this.CreateAccount(out returnString, out targetScreen);
					break;
				default:
					ret = ErrorCode.UNEXPECTED_ERROR_OCCURRED;
					returnString = WsvcStrings.UNEXPECTED_ERROR_OCCURRED;
					break;
			}
			// Overwritten on every call. After a success it holds the server's ReturnString.
			this.ErrorString = returnString;
			return ret;
		}


		/// <summary>
		/// Calls create account on the web service.
		/// </summary>
		/// <param name="returnString">Out string which wil be set will the description of the result of the operation.</param>
		/// <param name="targetScreen">Out string which will be set with the screen to direct to.</param>
		/// <returns>ErrorCode representing the result of the operation.</returns>
		private ErrorCode CreateAccount(out string returnString, out string targetScreen)
		{
			returnString = "";
			targetScreen = "";

			try
			{
				//Create and populate our request object
				CreateAccountRequest req = new CreateAccountRequest();
				req.Lang = SysUtils.CurrentCultureInfo();
				req.AuthPackage = auth;
				// These are the same objects this instance holds and the caller edits through the
				// properties; they are null if GetInfo never succeeded.
				req.BillToPackage = BillingInformation;
				req.CardPackage = CardInformation;
				req.CulturePackage = Culture;
				req.PackageSelected = SelectedPackage;
				req.UserPackage = UserInformation;

				//Make the call and get the result
				CreateAccountResponse resp = svc.CreateAccount(req);

				//Fill in the appropriate members
				targetScreen = resp.Screen;
				returnString = resp.ReturnString;
				// Replaced only when the call returns; after an exception the previous call's
				// fields remain.
				this.errorFields = resp.ErrorField;
				
                //Return the error code
                return (ErrorCode)resp.ReturnCode;
			}
			catch(Exception e)
			{
				SysUtils.EventLogger("Web Service Error: " + e.ToString());
                returnString = WsvcStrings.UNEXPECTED_ERROR_OCCURRED;
				return ErrorCode.UNEXPECTED_ERROR_OCCURRED;
			}
		}


		/// <summary>
		/// Performs the upgrade account call to the server.
		/// </summary>	
		/// <param name="returnString">Out string which wil be set will the description of the result of the operation.</param>
		/// <param name="targetScreen">Out string which will be set with the screen to direct to.</param>
		/// <returns>ErrorCode representing the result of the operation.</returns>
		private ErrorCode UpgradeAccount(out string returnString, out string targetScreen)
		{
			returnString = "";
			targetScreen = "";

			try
			{
				//Create and populate our request object				
				UpgradeAccountRequest req = new UpgradeAccountRequest();
				req.Lang = SysUtils.CurrentCultureInfo();
				req.AuthPackage = auth;
				req.BillToPackage = BillingInformation;
				req.CardPackage = CardInformation;
				req.CulturePackage = Culture;
				req.PackageSelected = SelectedPackage;
				req.UserPackage = UserInformation;
				
				//Make the call and get the result
				UpgradeAccountResponse resp = svc.UpgradeAccount(req);

				//Fill in the appropriate members
				targetScreen = resp.Screen;
				returnString = resp.ReturnString;
				this.errorFields = resp.ErrorField;
				
                //Return the error code
                return (ErrorCode)resp.ReturnCode;
			}
			catch(Exception e)
			{
				SysUtils.EventLogger("Web Service Error: " + e.ToString());
                returnString = WsvcStrings.UNEXPECTED_ERROR_OCCURRED;
				return ErrorCode.UNEXPECTED_ERROR_OCCURRED;
			}
		}

		/// <summary>
		/// Performs the renew account call to the server
		/// </summary>
		/// <param name="returnString">Out param which will be set to a description of the results of the operation.</param>
		/// <param name="targetScreen">Out par, will be used to indicate the web page that we should proceed to.</param>
		/// <returns>ErrorCode representing the result of the operation.</returns>
		private ErrorCode RenewAccount(out string returnString, out string targetScreen)
		{
			returnString = "";
			targetScreen = "";

			try
			{
				//Create and populate our request object				
				RenewAccountRequest req = new RenewAccountRequest();
				req.Lang = SysUtils.CurrentCultureInfo();
				req.AuthPackage = auth;
				req.BillToPackage = BillingInformation;
				req.CardPackage = CardInformation;
				req.CulturePackage = Culture;
				req.PackageSelected = SelectedPackage;
				req.UserPackage = UserInformation;
				
				//Make the call and get the result
				RenewAccountResponse resp = svc.RenewAccount(req);

				//Fill in the appropriate members
				targetScreen = resp.Screen;
				returnString = resp.ReturnString;
				this.errorFields = resp.ErrorField;
				
                //Return the error code
                return (ErrorCode)resp.ReturnCode;
			}
			catch(Exception e)
			{
				SysUtils.EventLogger("Web Service Error: " + e.ToString());
                returnString = WsvcStrings.UNEXPECTED_ERROR_OCCURRED;
				return ErrorCode.UNEXPECTED_ERROR_OCCURRED;
			}
		}
	}
}
