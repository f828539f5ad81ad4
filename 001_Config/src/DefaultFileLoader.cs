/*
 * The default IFileLoader, which reads every file as a TextAsset through a ResourceManager on the
 * manager's GameObject. Text files yield the string and binary files yield the bytes. A missing
 * asset ends loading with null data, which ConfigManager treats as a load failure.
 */
using UnityEngine;

namespace Config
{
	internal class DefaultFileLoader : IFileLoader
	{
		private ResourceManager resourceManager;
		
		public void Initialize(ConfigManager manager)
		{
			// Reuses an existing ResourceManager component and adds one only when none is present.
			resourceManager = manager.gameObject.GetComponent<ResourceManager>();
			if (resourceManager == null)
			{
				resourceManager = manager.gameObject.AddComponent<ResourceManager>();
			}
		}

		public void LoadFile(string file, bool isBinary, bool async, ConfigRequestBase request)
		{
			if (isBinary)
			{
				LoadBinaryFile(file, async, request);
			}
			else
			{
				LoadTextFile(file, async, request);
			}
		}

		public bool Exists(string file)
		{
			return resourceManager.Exists(file);
		}

		private void LoadTextFile(string file, bool async, ConfigRequestBase request)
		{
			if (async)
			{
				// The async path calls EndLoading later from ResourceManager.Update; the sync path
				// calls it before returning.
				resourceManager.LoadAsync<TextAsset>(file, asset => {
					var textAsset = asset as TextAsset;
					if (textAsset != null)
					{
						request.EndLoading(textAsset.text);
					}
					else
					{
						request.EndLoading(null);
					}
				});
			}
			else
			{
				var textAsset = resourceManager.Load<TextAsset>(file);
				if (textAsset != null)
				{
					request.EndLoading(textAsset.text);
				}
				else
				{
					request.EndLoading(null);
				}
			}
		}
		
		private void LoadBinaryFile(string file, bool async, ConfigRequestBase request)
		{
			if (async)
			{
				// Binary files are also loaded as TextAsset, and bytes gives their raw content.
				resourceManager.LoadAsync<TextAsset>(file, asset => {
					var textAsset = asset as TextAsset;
					if (textAsset != null)
					{
						request.EndLoading(textAsset.bytes);
					}
					else
					{
						request.EndLoading(null);
					}
				});
			}
			else
			{
				var textAsset = resourceManager.Load<TextAsset>(file);
				if (textAsset != null)
				{
					request.EndLoading(textAsset.bytes);
				}
				else
				{
					request.EndLoading(null);
				}
			}
		}
	}
}
