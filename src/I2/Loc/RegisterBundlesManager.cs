/*
 * Keeps itself in ResourceManager's bundle-manager list while enabled, added once and removed on
 * disable; LoadFromBundle returns null unless overridden.
 */
using System;
using UnityEngine;

namespace I2.Loc
{
	public class RegisterBundlesManager : MonoBehaviour, IResourceManager_Bundles
	{
		public void OnEnable()
		{
			if (!ResourceManager.pInstance.mBundleManagers.Contains(this))
			{
				ResourceManager.pInstance.mBundleManagers.Add(this);
			}
		}

		public void OnDisable()
		{
			ResourceManager.pInstance.mBundleManagers.Remove(this);
		}
		virtual public UnityEngine.Object LoadFromBundle(string path, Type assetType)
		{
			return null;
		}
	}
}
