// Stand-in for Unity's engine (not Unity itself): animator and animation state, audio playback
// state and sample data, textures (blank PNGs), materials, GUI textures and texts, WWW downloads.
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Net.Http;
using System.Threading;
using System.Threading.Tasks;

namespace UnityEngine
{
	public enum AvatarIKGoal { LeftFoot, RightFoot, LeftHand, RightHand }

	public struct AnimatorStateInfo
	{
		public int nameHash;
		public int fullPathHash;
	}

	/// <summary>Parameters and the current state; Play and CrossFade set the state as the animation would.</summary>
	public class Animator : Behaviour, IAdvancing
	{
		Dictionary<string, float> parameters = new Dictionary<string, float>();
		Dictionary<AvatarIKGoal, Vector3> ikPositions = new Dictionary<AvatarIKGoal, Vector3>();
		Dictionary<AvatarIKGoal, float> ikPositionWeights = new Dictionary<AvatarIKGoal, float>();
		Dictionary<AvatarIKGoal, float> ikRotationWeights = new Dictionary<AvatarIKGoal, float>();
		int stateHash;
		float transitionLeft;

		/// <summary>FNV-1a over the characters: the same name always gives the same hash.</summary>
		public static int StringToHash(string name)
		{
			uint hash = 2166136261;
			foreach (char c in name) hash = (hash ^ c) * 16777619;
			return (int)hash;
		}

		public float GetFloat(string name) { return parameters.TryGetValue(name, out float v) ? v : 0; }
		public int GetInteger(string name) { return (int)GetFloat(name); }
		public bool GetBool(string name) { return GetFloat(name) != 0; }
		public void SetFloat(string name, float value) { parameters[name] = value; }
		public void SetInteger(string name, int value) { parameters[name] = value; }
		public void SetBool(string name, bool value) { parameters[name] = value ? 1 : 0; }

		public void Play(string stateName, int layer = -1)
		{
			// The hash is stored for any name, and the layer is ignored, unlike Unity, which warns
			// and keeps the current state when the name matches no state.
			stateHash = StringToHash(stateName);
			transitionLeft = 0;
		}

		/// <summary>Enters the state at once; IsInTransition holds for the given seconds.</summary>
		public void CrossFade(string stateName, float duration)
		{
			Play(stateName);
			// The duration counts down in seconds here, unlike Unity's CrossFade, which takes it
			// as a fraction of the state's length (CrossFadeInFixedTime is the seconds form).
			transitionLeft = duration;
		}

		public bool IsInTransition(int layer) { return transitionLeft > 0; }

		/// <summary>
		/// fullPathHash repeats the name hash in this stub, unlike Unity, where it hashes the
		/// layer-qualified path and so differs from nameHash.
		/// </summary>
		public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layer) { return new AnimatorStateInfo { nameHash = stateHash, fullPathHash = stateHash }; }

		public void SetIKPosition(AvatarIKGoal goal, Vector3 position) { ikPositions[goal] = position; }
		public void SetIKPositionWeight(AvatarIKGoal goal, float weight) { ikPositionWeights[goal] = weight; }
		public void SetIKRotationWeight(AvatarIKGoal goal, float weight) { ikRotationWeights[goal] = weight; }
		public Vector3 GetIKPosition(AvatarIKGoal goal) { return ikPositions.TryGetValue(goal, out Vector3 v) ? v : Vector3.zero; }
		public float GetIKPositionWeight(AvatarIKGoal goal) { return ikPositionWeights.TryGetValue(goal, out float v) ? v : 0; }

		void IAdvancing.Advance()
		{
			if (enabled) transitionLeft -= Time.deltaTime;
		}
	}

	public class AnimationClip : Object
	{
		public float length;
	}

	/// <summary>Clips play once; a clip counts as playing until its length has run.</summary>
	public class Animation : Behaviour, IAdvancing
	{
		Dictionary<string, AnimationClip> clips = new Dictionary<string, AnimationClip>();
		Dictionary<string, float> playing = new Dictionary<string, float>();
		public AnimationClip clip;

		public void AddClip(AnimationClip newClip, string newName)
		{
			clips[newName] = newClip;
			if (clip == null) clip = newClip;
		}

		public bool Play()
		{
			foreach (KeyValuePair<string, AnimationClip> pair in clips)
			{
				if (pair.Value == clip) return Play(pair.Key);
			}
			return false;
		}

		public bool Play(string animation)
		{
			if (!clips.ContainsKey(animation)) return false;
			playing.Clear();
			playing[animation] = 0;
			return true;
		}

		public void Stop() { playing.Clear(); }

		public bool IsPlaying(string animation) { return playing.ContainsKey(animation); }

		public bool isPlaying { get { return playing.Count > 0; } }

		void IAdvancing.Advance()
		{
			if (!enabled) return;
			foreach (string name in new List<string>(playing.Keys))
			{
				playing[name] += Time.deltaTime;
				if (playing[name] >= clips[name].length) playing.Remove(name);
			}
		}
	}

	public enum FFTWindow { Rectangular, Triangle, Hamming, Hanning, Blackman, BlackmanHarris }

	public class AudioClip : Object
	{
		float[] data = new float[0];
		public int samples { get; private set; }
		public int channels { get; private set; }
		public int frequency { get; private set; }

		public float length { get { return frequency == 0 ? 0 : (float)samples / frequency; } }

		public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool stream)
		{
			return new AudioClip { name = name, samples = lengthSamples, channels = channels, frequency = frequency, data = new float[lengthSamples * channels] };
		}

		public bool SetData(float[] source, int offsetSamples)
		{
			Array.Copy(source, 0, data, offsetSamples * channels, Math.Min(source.Length, data.Length - offsetSamples * channels));
			return true;
		}

		public bool GetData(float[] target, int offsetSamples)
		{
			// A read running past the end is cut short here, and an offset beyond the clip throws,
			// unlike Unity, which wraps the rest around from the clip's start (SetData likewise).
			Array.Copy(data, offsetSamples * channels, target, 0, Math.Min(target.Length, data.Length - offsetSamples * channels));
			return true;
		}
	}

	/// <summary>Plays by the clock: isPlaying until the clip's length has run (unless it loops).</summary>
	public class AudioSource : Behaviour, IAdvancing
	{
		public AudioClip clip;
		public float volume = 1;
		public bool mute;
		public bool loop;
		public float time;
		public bool isPlaying { get; private set; }

		public void Play()
		{
			time = 0;
			isPlaying = clip != null;
		}

		public void Stop() { isPlaying = false; }

		/// <summary>The clip's samples just before the play position; silence when nothing plays.</summary>
		public void GetOutputData(float[] samples, int channel)
		{
			Array.Clear(samples, 0, samples.Length);
			if (!isPlaying || mute) return;
			float[] frame = new float[clip.channels];
			int end = (int)(time * clip.frequency);
			for (int i = 0; i < samples.Length; i++)
			{
				int index = end - samples.Length + i;
				if (index < 0 || index >= clip.samples) continue;
				clip.GetData(frame, index);
				samples[i] = frame[channel] * volume;
			}
		}

		/// <summary>Magnitudes of a Blackman-Harris windowed transform of twice as many output samples.</summary>
		public void GetSpectrumData(float[] samples, int channel, FFTWindow window)
		{
			// The window argument is ignored and Blackman-Harris is always used, with no length
			// check, unlike Unity, which applies the chosen window and wants a power-of-two length
			// from 64 to 8192.
			int n = samples.Length * 2;
			float[] signal = new float[n];
			GetOutputData(signal, channel);
			for (int i = 0; i < n; i++)
			{
				double p = 2 * Math.PI * i / (n - 1);
				signal[i] *= (float)(0.35875 - 0.48829 * Math.Cos(p) + 0.14128 * Math.Cos(2 * p) - 0.01168 * Math.Cos(3 * p));
			}
			for (int k = 0; k < samples.Length; k++)
			{
				double re = 0, im = 0;
				for (int i = 0; i < n; i++)
				{
					re += signal[i] * Math.Cos(2 * Math.PI * k * i / n);
					im -= signal[i] * Math.Sin(2 * Math.PI * k * i / n);
				}
				samples[k] = (float)(Math.Sqrt(re * re + im * im) / n);
			}
		}

		void IAdvancing.Advance()
		{
			if (!isPlaying) return;
			time += Time.unscaledDeltaTime;
			if (time < clip.length) return;
			if (loop) time %= Math.Max(clip.length, 1e-6f);
			else isPlaying = false;
		}
	}

	public enum TextureFormat { RGB24, ARGB32, RGBA32 }

	public class Texture : Object
	{
		public int width { get; protected set; }
		public int height { get; protected set; }
	}

	public class RenderTexture : Texture
	{
		public static RenderTexture active;

		public RenderTexture(int width, int height, int depth)
		{
			this.width = width;
			this.height = height;
		}
	}

	/// <summary>Holds a size only: nothing is drawn into it, so its PNG is blank (black).</summary>
	public class Texture2D : Texture
	{
		public Texture2D(int width, int height) : this(width, height, TextureFormat.RGBA32, false) { }

		public Texture2D(int width, int height, TextureFormat format, bool mipChain)
		{
			this.width = width;
			this.height = height;
		}

		/// <summary>
		/// Both bodies are empty in this stub, unlike Unity, where ReadPixels copies from the
		/// active render target and Apply uploads the pixels.
		/// </summary>
		public void ReadPixels(Rect source, int destX, int destY) { }

		public void Apply() { }

		/// <summary>Takes the size from a PNG header.</summary>
		public bool LoadImage(byte[] data)
		{
			// Only a PNG header is read and no pixels are kept, so JPEG data gives false here,
			// unlike Unity, which decodes both formats.
			if (data.Length < 24 || data[1] != 'P' || data[2] != 'N' || data[3] != 'G') return false;
			width = (data[16] << 24) | (data[17] << 16) | (data[18] << 8) | data[19];
			height = (data[20] << 24) | (data[21] << 16) | (data[22] << 8) | data[23];
			return true;
		}

		public byte[] EncodeToPNG()
		{
			MemoryStream png = new MemoryStream();
			png.Write(new byte[] { 137, 80, 78, 71, 13, 10, 26, 10 }, 0, 8);
			byte[] header = new byte[13];
			BigEndian(header, 0, width);
			BigEndian(header, 4, height);
			header[8] = 8;
			header[9] = 2;
			Chunk(png, "IHDR", header);
			MemoryStream pixels = new MemoryStream();
			using (ZLibStream z = new ZLibStream(pixels, CompressionLevel.Optimal, true))
			{
				byte[] row = new byte[1 + width * 3];
				for (int y = 0; y < height; y++) z.Write(row, 0, row.Length);
			}
			Chunk(png, "IDAT", pixels.ToArray());
			Chunk(png, "IEND", new byte[0]);
			return png.ToArray();
		}

		static void BigEndian(byte[] target, int offset, int value)
		{
			for (int i = 0; i < 4; i++) target[offset + i] = (byte)(value >> (24 - 8 * i));
		}

		static void Chunk(Stream png, string type, byte[] data)
		{
			byte[] block = new byte[12 + data.Length];
			BigEndian(block, 0, data.Length);
			for (int i = 0; i < 4; i++) block[4 + i] = (byte)type[i];
			Array.Copy(data, 0, block, 8, data.Length);
			uint crc = 0xFFFFFFFF;
			for (int i = 4; i < 8 + data.Length; i++)
			{
				crc ^= block[i];
				for (int k = 0; k < 8; k++) crc = (crc & 1) != 0 ? 0xEDB88320 ^ (crc >> 1) : crc >> 1;
			}
			BigEndian(block, 8 + data.Length, (int)~crc);
			png.Write(block, 0, block.Length);
		}
	}

	/// <summary>Texture properties by name; a property exists once a texture has been set for it.</summary>
	public class Material : Object
	{
		Dictionary<string, Texture> textures = new Dictionary<string, Texture>();
		Dictionary<string, Vector2> offsets = new Dictionary<string, Vector2>();
		Dictionary<string, Vector2> scales = new Dictionary<string, Vector2>();

		public Material() { }

		public Material(Material source)
		{
			textures = new Dictionary<string, Texture>(source.textures);
			offsets = new Dictionary<string, Vector2>(source.offsets);
			scales = new Dictionary<string, Vector2>(source.scales);
		}

		public bool HasProperty(string property) { return textures.ContainsKey(property); }
		public void SetTexture(string property, Texture texture) { textures[property] = texture; }
		public void SetTextureOffset(string property, Vector2 offset) { offsets[property] = offset; }
		public void SetTextureScale(string property, Vector2 scale) { scales[property] = scale; }
		public Vector2 GetTextureOffset(string property) { return offsets.TryGetValue(property, out Vector2 v) ? v : Vector2.zero; }
		public Vector2 GetTextureScale(string property) { return scales.TryGetValue(property, out Vector2 v) ? v : Vector2.one; }
	}

	public class Renderer : Component
	{
		Material instance;
		public bool enabled = true;
		public Material sharedMaterial = new Material();

		/// <summary>This renderer's own copy of the shared material, made on first use.</summary>
		public Material material
		{
			get { return instance ?? (instance = new Material(sharedMaterial)); }
			set { instance = value; }
		}
	}

	public class MeshRenderer : Renderer { }

	public class Font : Object { }

	public enum TextAnchor { UpperLeft, UpperCenter, UpperRight, MiddleLeft, MiddleCenter, MiddleRight, LowerLeft, LowerCenter, LowerRight }

	public enum TextAlignment { Left, Center, Right }

	/// <summary>Placed in viewport space by its transform; hit by the pointer inside its screen rect.</summary>
	public abstract class GUIElement : Behaviour
	{
		public abstract Rect GetScreenRect();

		public bool HitTest(Vector3 screenPosition) { return GetScreenRect().Contains(screenPosition); }
	}

	public class GUITexture : GUIElement
	{
		public Texture texture;
		public Color color = new Color(0.5f, 0.5f, 0.5f, 0.5f);
		public Rect pixelInset;

		public override Rect GetScreenRect()
		{
			Vector3 p = transform.position, s = transform.lossyScale;
			return new Rect(p.x * Screen.width - s.x * Screen.width / 2 + pixelInset.x, p.y * Screen.height - s.y * Screen.height / 2 + pixelInset.y, s.x * Screen.width + pixelInset.width, s.y * Screen.height + pixelInset.height);
		}
	}

	/// <summary>Measured as half a font size a character and one font size a line.</summary>
	public class GUIText : GUIElement
	{
		public string text = "";
		public int fontSize;
		public Font font;
		public Color color = Color.white;
		public Vector2 pixelOffset;
		public TextAnchor anchor;
		public TextAlignment alignment;

		public override Rect GetScreenRect()
		{
			int size = fontSize > 0 ? fontSize : 16;
			string[] lines = text.Split('\n');
			int longest = 0;
			foreach (string line in lines) longest = Math.Max(longest, line.Length);
			float width = longest * size * 0.5f, height = lines.Length * size;
			int column = (int)anchor % 3, row = (int)anchor / 3;
			float x = transform.position.x * Screen.width + pixelOffset.x - width * column / 2f;
			float y = transform.position.y * Screen.height + pixelOffset.y - height * (2 - row) / 2f;
			return new Rect(x, y, width, height);
		}
	}

	/// <summary>Reads file:// at once and http:// in the background with progress; Dispose cancels.</summary>
	public class WWW : IDisposable
	{
		static readonly HttpClient client = new HttpClient();
		readonly CancellationTokenSource cancel = new CancellationTokenSource();
		volatile bool done;
		volatile float fraction;
		volatile int received;

		public string url { get; private set; }
		public byte[] bytes { get; private set; } = new byte[0];
		public string error { get; private set; }
		public bool isDone { get { return done; } }
		public float progress { get { return fraction; } }
		public int bytesDownloaded { get { return received; } }
		public string text { get { return System.Text.Encoding.UTF8.GetString(bytes); } }

		public WWW(string url)
		{
			this.url = url;
			if (url.StartsWith("file://"))
			{
				string path = url.Substring(7);
				if (File.Exists(path)) Finish(File.ReadAllBytes(path));
				else Fail("Couldn't open file " + path);
			}
			else Task.Run(Fetch);
		}

		async Task Fetch()
		{
			try
			{
				using (HttpResponseMessage response = await client.GetAsync(url, HttpCompletionOption.ResponseHeadersRead, cancel.Token))
				{
					response.EnsureSuccessStatusCode();
					long total = response.Content.Headers.ContentLength ?? -1;
					MemoryStream data = new MemoryStream();
					using (Stream stream = await response.Content.ReadAsStreamAsync(cancel.Token))
					{
						byte[] buffer = new byte[8192];
						int read;
						while ((read = await stream.ReadAsync(buffer, 0, buffer.Length, cancel.Token)) > 0)
						{
							data.Write(buffer, 0, read);
							received = (int)data.Length;
							if (total > 0) fraction = (float)data.Length / total;
						}
					}
					Finish(data.ToArray());
				}
			}
			catch (Exception e)
			{
				Fail(e.Message);
			}
		}

		void Finish(byte[] data)
		{
			bytes = data;
			received = data.Length;
			fraction = 1;
			done = true;
		}

		void Fail(string message)
		{
			error = message;
			done = true;
		}

		public void Dispose() { cancel.Cancel(); }
	}
}
