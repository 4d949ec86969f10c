using UnityEngine;
using TALRAREL.Data;

namespace TALRAREL.Intro
{
	/// <summary>
	/// Stands in for the Google sign-in service, which is not part of this build. Every sign-in
	/// attempt answers "not signed in": the callback gets Google with LogInResult.Fail, so the
	/// caller's own failure handling runs.
	/// </summary>
	public class AuthGoogle : MonoBehaviour
	{
		public void Start_(OnLoginEnd callback)
		{
			callback(SocialType.Google, LogInResult.Fail);
		}
	}
}
