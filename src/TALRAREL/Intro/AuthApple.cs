using UnityEngine;
using TALRAREL.Data;

namespace TALRAREL.Intro
{
	/// <summary>
	/// Stands in for the Apple sign-in service, which is not part of this build. Every sign-in
	/// attempt answers "not signed in": the callback gets Apple with LogInResult.Fail, so the
	/// caller's own failure handling runs.
	/// </summary>
	public class AuthApple : MonoBehaviour
	{
		public void Start_(OnLoginEnd callback)
		{
			callback(SocialType.Apple, LogInResult.Fail);
		}
	}
}
