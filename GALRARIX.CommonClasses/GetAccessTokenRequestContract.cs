/*
 * Holds the three strings of a token request (user name, password and push token) as plain get/set
 * properties with no validation, so null and empty values are stored as given. Unlike
 * AccessTokenContract, it has no data-contract attributes.
 */
namespace GALRARIX.CommonClasses
{
    public class GetAccessTokenRequestContract
    {
        private string userName;
        private string password;
        private string pushToken;

        public GetAccessTokenRequestContract() { }

        public string UserName
        {
            get
            {
                return userName;
            }
            set
            {
                userName = value;
            }
        }

        public string Password
        {
            get
            {
                return password;
            }
            set
            {
                password = value;
            }
        }

        public string PushToken
        {
            get
            {
                return pushToken;
            }
            set
            {
                pushToken = value;
            }
        }
    }
}
