using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace Lanvoza.Core
{
    /// <summary>
    /// Holds the entered credentials and runs a local-then-server login off the UI thread.
    /// </summary>
    public class LoginController
    {
        public LoginController()
        {
            _schoolIdentifier = "";
            _userKey = "";
            _password = "";
        }

        string _schoolIdentifier;
        public string SchoolIdentifier
        {
            get
            {
                return _schoolIdentifier;
            }
            set
            {
                _schoolIdentifier = value;
            }
        }

        string _userKey;
        public string UserKey
        {
            get
            {
                return _userKey;
            }
            set
            {
                _userKey = value;
            }
        }

        string _password;
        public string Password
        {
            get
            {
                return _password;
            }
            set
            {
                _password = value;
            }
        }

        public bool IsComplete
        {
            get
            {
                // All three fields must pass HasContent before a login can be attempted.
                return SchoolIdentifier.HasContent() && UserKey.HasContent() && Password.HasContent();
            }
        }

        public event Action<LoginMode> LoginAttemptCompleted;

        #region Methods

        // Check database for selected user and attempt to log them in
        // If found, and valid, try to download updates- if this fails
        // because of missing network, it allows local existing login
        // to continue.
        // action can be one of
        //    1. "PARENTLOGINCHECK" - we are logging into the parent module
        //    2. "LOGINCHECK" - we are logging into the pupil module for the very first time
        // We set the login mode to the action we passed in because if the login is valid,
        // it really is a valid login for that particular module
        public void PerformLogin(string action, bool checkLocalFirst)
        {
            // Run the login process on a thread, and not in our UX thread
            Task.Run(() =>
            {
                LoginMode loginMode = LoginMode.None;

                // If requested, we check locally first to see if it is valid
                if (checkLocalFirst)
                {
                    loginMode = checkCredentialsLocally();
                }

                // If the credentials did not match locally, then try against the database on our
                // server. This requires internet access, so it might still fail
                if (loginMode != LoginMode.Local)
                {
                    // Blocking on Result is acceptable here because this runs on the worker
                    // thread, not the UI thread.
                    loginMode = checkCredentialsOnServer(action).Result;
                }

                // Tell the view the login process is complete.
                // We pass it what module the login is for and whether it succeeded or failed
                LoginAttemptCompleted?.Invoke(loginMode);

            });
            return;
        }

        #endregion

        #region Privates

        // Check the login details against the local database on our device
        // Usually this is fast as there is no internet roundtrip involved
        // We only look at the databse for a user with the same login details
        // We would normally expect there to be one, since it would have been
        // created or brought in from the server at the first sync/login
        LoginMode checkCredentialsLocally()
        {
            LoginMode result = LoginMode.Failed;

            // Look for this user
            int userId = SystemSchema.IsValidUser(UserKey, Password, SchoolIdentifier);
            // A user id above zero means the local database holds a matching user.
            if (userId > 0)
            {
                UserLogin user = new UserLogin();
                user.LoadData(userId, SchoolIdentifier);

                // Another user has successfully login locally
                Settings settings = new Settings();
                settings.LastSchoolIdentifier = SchoolIdentifier;
                settings.LastUserID = userId;
                settings.SaveData();
                MessageBoard.Settings = settings;
                MessageBoard.CurrentUser = user;
                new Login().OpenDatabase(settings);
                result = LoginMode.Local;
            }
            return result;
        }

        // Check the login details against the server
        async Task<LoginMode> checkCredentialsOnServer(string action)
        {
            LoginMode loginMode = LoginMode.None;

            // We will assume it is for a student or teacher
            // depending upon the specified action
            if (action == "PARENTLOGINCHECK")
            {
                loginMode = LoginMode.OnlineParent;
            }
            else
            {
                loginMode = LoginMode.Online;
            }

            string passwordHash = MessageBoard.DataManager.Hash(Password);
            string passwordAD = MessageBoard.DataManager.Base64Encode(Password);

            WebService fetcher = new WebService(SchoolIdentifier);

            // Generate the json to be sent to the server
            var values = new Dictionary<string, string>(6)
            {
                { "appVersionNo", MessageBoard.AppVersionNo },
                { "iosVersionNo", MessageBoard.OSVersion },
                { "passwordAD", passwordAD },
                { "passwordHash", passwordHash },
                { "deviceType", MessageBoard.DeviceType },
                { "userKey", UserKey }
            };

            string json = Newtonsoft.Json.JsonConvert.SerializeObject(values); ;
            if (AppConstants.TraceUploads)
            {
                // Only the user key is traced.
                MessageBoard.Trace(string.Format("checkCredentials:{0}", UserKey));
            }

            var parameters = new List<KeyValuePair<string, string>>(2)
                         {
                             new KeyValuePair<string, string>("action", action),
                             new KeyValuePair<string, string>("content", json)
                         };

            SyncFlags value = await fetcher.Execute(parameters, null, true);
            switch (value)
            {
                case SyncFlags.WrongUserType:
                    loginMode = LoginMode.WrongUserType;
                    break;
                case SyncFlags.Failed:
                    loginMode = LoginMode.Failed;
                    break;
                default:
                    // loginMode is already set
                    MessageBoard.Settings.LastSchoolIdentifier = SchoolIdentifier;
                    break;
            }
            return loginMode;
        }
        #endregion
    }
}
