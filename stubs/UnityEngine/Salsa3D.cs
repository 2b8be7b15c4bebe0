// Stand-in for the SALSA lip-sync asset (not SALSA itself): while its clip plays on the object's
// AudioSource, the mouth opens by how loud the last samples are against the three triggers.
namespace CrazyMinnow.SALSA
{
	using UnityEngine;

	public class Salsa3D : MonoBehaviour
	{
		public AudioClip audioClip;
		public float saySmallTrigger = 0.01f;
		public float sayMediumTrigger = 0.02f;
		public float sayLargeTrigger = 0.03f;
		public float blendSpeed = 10;
		public bool isTalking;
		/// <summary>0 closed, 1 small, 2 medium, 3 large.</summary>
		public int sayIndex;
		public int blendShapeCount;

		/// <summary>Counts the mouth shapes of the skinned face the shapes blend on; the stand-in has three.</summary>
		public void GetBlendShapes() { blendShapeCount = 3; }

		public void SetAudioClip(AudioClip clip)
		{
			audioClip = clip;
			GetComponent<AudioSource>().clip = clip;
		}

		public void Play() { isTalking = true; }

		public void Stop()
		{
			isTalking = false;
			sayIndex = 0;
		}

		void Update()
		{
			if (!isTalking) return;
			float[] samples = new float[256];
			GetComponent<AudioSource>().GetOutputData(samples, 0);
			float level = 0;
			foreach (float s in samples) level = Mathf.Max(level, Mathf.Abs(s));
			sayIndex = level >= sayLargeTrigger ? 3 : level >= sayMediumTrigger ? 2 : level >= saySmallTrigger ? 1 : 0;
		}
	}
}
