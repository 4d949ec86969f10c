/*
 * Defines the result types for Sign in with Apple: the state of a credential, whether the user
 * seems to be a real person, and the user's details, token or error.
 */
namespace UnityEngine.SignInWithApple
{
    public enum UserCredentialState
    {
        Revoked = 0,
        Authorized = 1,
        NotFound = 2
    }

    public enum UserDetectionStatus
    {
        LikelyReal = 0,
        Unknown = 1,
        Unsupported = 2
    }

    public struct UserInfo
    {
        public string userId;
        public string email;
        public string displayName;
        public string idToken;
        public string error;
        public UserDetectionStatus userDetectionStatus;
    }
}
