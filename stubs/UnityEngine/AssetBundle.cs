// Stand-in for Unity's asset bundles (not Unity itself): a bundle is a zip archive; a .wav entry
// (PCM, 16 bit) loads as an AudioClip, any other entry as a TextAsset.
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;

namespace UnityEngine
{
	public class AssetBundle : Object
	{
		Dictionary<string, byte[]> entries = new Dictionary<string, byte[]>();

		public static AssetBundle LoadFromFile(string path)
		{
			if (!File.Exists(path)) return null;
			AssetBundle bundle = new AssetBundle { name = Path.GetFileNameWithoutExtension(path) };
			using (ZipArchive zip = ZipFile.OpenRead(path))
			{
				foreach (ZipArchiveEntry entry in zip.Entries)
				{
					MemoryStream data = new MemoryStream();
					using (Stream s = entry.Open()) s.CopyTo(data);
					bundle.entries[entry.FullName] = data.ToArray();
				}
			}
			return bundle;
		}

		public T LoadAsset<T>(string assetName) where T : Object
		{
			if (!entries.TryGetValue(assetName, out byte[] data)) return null;
			Object asset = typeof(T) == typeof(AudioClip) ? Wav(assetName, data) : new TextAsset { bytes = data, name = assetName };
			return asset as T;
		}

		/// <summary>
		/// The argument is ignored in this stub, so already loaded assets stay usable either way,
		/// unlike Unity, where true also destroys the objects loaded from the bundle.
		/// </summary>
		public void Unload(bool unloadAllLoadedObjects) { entries.Clear(); }

		static AudioClip Wav(string name, byte[] data)
		{
			int channels = 1, frequency = 44100, offset = 12;
			while (offset + 8 <= data.Length)
			{
				string id = System.Text.Encoding.ASCII.GetString(data, offset, 4);
				int size = BitConverter.ToInt32(data, offset + 4);
				if (id == "fmt ")
				{
					channels = BitConverter.ToInt16(data, offset + 10);
					frequency = BitConverter.ToInt32(data, offset + 12);
				}
				else if (id == "data")
				{
					float[] samples = new float[size / 2];
					for (int i = 0; i < samples.Length; i++) samples[i] = BitConverter.ToInt16(data, offset + 8 + i * 2) / 32768f;
					AudioClip clip = AudioClip.Create(name, samples.Length / channels, channels, frequency, false);
					clip.SetData(samples, 0);
					return clip;
				}
				offset += 8 + size;
			}
			return null;
		}
	}
}
