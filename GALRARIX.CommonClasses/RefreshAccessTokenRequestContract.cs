/*
 * Request body that RefreshTokenAsync posts to the refresh endpoint, holding the refresh token and
 * push token it is given; unlike the logout request, it has no data-contract attributes.
 */
#region

using System.Diagnostics;

#endregion

namespace GALRARIX.CommonClasses
{
	public class RefreshAccessTokenRequestContract
	{
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private string _refreshToken;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private string _pushToken;

		public RefreshAccessTokenRequestContract() 
		{}

		public string RefreshToken
		{
			get => _refreshToken;
		    set => _refreshToken = value;
		}

		public string PushToken
		{
			get => _pushToken;
		    set => _pushToken = value;
		}
	}
}
