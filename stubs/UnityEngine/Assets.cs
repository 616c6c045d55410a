// Stand-ins for the ad service (UnityEngine.Advertisements) and two assets: FxPro, the camera's
// post-processing, and EVP's tire effects. Nothing is shown: an ad prints its placement.
using System;

namespace UnityEngine.Advertisements
{
	public enum ShowResult { Failed, Skipped, Finished }

	public class ShowOptions
	{
		public Action<ShowResult> resultCallback { get; set; }
	}

	public static class Advertisement
	{
		/// <summary>What the next ad reports when it closes; a test may set it.</summary>
		public static ShowResult NextResult = ShowResult.Finished;
		public static bool isSupported => true;
		public static bool isInitialized { get; private set; }
		public static void Initialize(string appId, bool testMode) => isInitialized = true;
		public static bool IsReady(string placementId = null) => isInitialized;
		public static void Show(string placementId) => Show(placementId, null);

		/// <summary>Prints the placement; the ad closes on the next frame with NextResult.</summary>
		public static void Show(string placementId, ShowOptions options)
		{
			Console.WriteLine("Ad: " + placementId);
			ShowResult result = NextResult;
			NextResult = ShowResult.Finished;
			Engine.Later(() => options?.resultCallback?.Invoke(result));
		}
	}
}

namespace EVP
{
	public class TireMarksRenderer : UnityEngine.MonoBehaviour { }
	public class TireParticleEmitter : UnityEngine.MonoBehaviour { }
}

public class FxPro : UnityEngine.MonoBehaviour
{
	public class DOFParameters
	{
		public UnityEngine.Transform Target;
	}

	public DOFParameters DOFParams = new DOFParameters();
	public float LensDirtIntensity { get; private set; }
	public void SetLensDirtIntensity(float intensity) => LensDirtIntensity = intensity;
}
