/*
 * Declares the callback that reports which social type was used to log in and the login's result.
 */
using TALRAREL.Data;

namespace TALRAREL.Intro
{
	public delegate void OnLoginEnd(SocialType loginType, LogInResult result);
}
