using UnityEngine;
using Spine.Unity;
using System.Collections.Generic;

/// <summary>
/// Process-wide registry with two separate paths: registered SpineMeshUtils per renderer, and
/// per-renderer SlotOverrideStatus filled by OverrideMaterial.
/// </summary>
public class SubmeshMaterialOverrider
{
	private static SubmeshMaterialOverrider instance;

	private System.Collections.Generic.Dictionary<SkeletonRenderer, SlotOverrideStatus> overrideInfo;
	private System.Collections.Generic.Dictionary<SkeletonRenderer, SpineMeshUtils> cachedOverriders;

	protected SubmeshMaterialOverrider()
	{
		overrideInfo = new System.Collections.Generic.Dictionary<SkeletonRenderer, SlotOverrideStatus>();
		cachedOverriders = new System.Collections.Generic.Dictionary<SkeletonRenderer, SpineMeshUtils>();
	}

	public static SubmeshMaterialOverrider Instance
	{
		get
		{
			if (instance == null)
			{
				instance = new SubmeshMaterialOverrider();
			}
			return instance;
		}
	}

	public void RegisterSpineMeshUtils(SkeletonRenderer anim, SpineMeshUtils meshUtils)
	{
		// The first registration per renderer wins. Unregistering by renderer removes that entry,
		// whichever component calls it.
		if (!cachedOverriders.ContainsKey(anim))
		{
			cachedOverriders.Add(anim, meshUtils);
		}
	}

	public void UnregisterSpineMeshUtils(SkeletonRenderer anim)
	{
		if (cachedOverriders.ContainsKey(anim))
		{
			cachedOverriders.Remove(anim);
		}
	}
	
	public Material GetUpdatedMaterial(SkeletonRenderer animation, Spine.Slot slot, Material originalMaterial)
	{
        // There's no way to find out whether parent GO is disabled, so we just use custom method to 
        // associate some kind of register where we store information whether script instance is in disabled GO or not
        if (!cachedOverriders.ContainsKey(animation))
        {
            return originalMaterial;
        }

        // Renderers that are not registered keep their original material.
        return cachedOverriders[animation].GetOverridenMaterial(slot, originalMaterial);
	}

    /// <summary>
    /// Reads only overrideInfo, which is filled by OverrideMaterial and OverrideSlots. Registered
    /// SpineMeshUtils play no part here.
    /// </summary>
    public Material GetUpdatedMaterial_XXX(SkeletonRenderer animation, Spine.Slot slot, Material originalMaterial)
    {
        // First, check if this animation has been flagged for overriding
        // If it has and the slot in question is overriden, return the new material. Otherwise, return the original one
        if (this.overrideInfo.ContainsKey(animation) && this.overrideInfo[animation].IsOverriden(slot))
        {
            return this.overrideInfo[animation].overrideMaterial;
        }
        else
        {
            return originalMaterial;
        }
    }

    /// <summary>
    /// Holds one material per renderer. Each call replaces it for every flagged slot of that
    /// renderer, not just this slot.
    /// </summary>
    public void OverrideMaterial(SkeletonRenderer anim, Spine.Slot slot, Material overrideMaterial, bool overrideFlag)
	{
		SlotOverrideStatus status;

		//Overrides are handled per skeletonanimation
		if (!overrideInfo.ContainsKey(anim))
		{
			status = new SlotOverrideStatus();
			overrideInfo.Add(anim, status);
		}
		else
		{
			status = overrideInfo[anim];
		}

		//Update our material
		status.overrideMaterial = overrideMaterial;

		//Now, overriding a slot means adding it to a list of slots affected so when we call GetUpdatedMaterial for this slot, it retrieves the new one
		//As a simple rule, it any slot is overriden, we return the new material instead of the existing one. Otherwise we don't override it
		status.OverrideFlag(slot, overrideFlag);
	}

    public void OverrideSlots(SkeletonRenderer anim, List<string> slotNames, Shader overrideShader, bool overrideFlag)
    {
        // Each call creates a new Material that all the named slots share.
        Material overrideMaterial = new Material(overrideShader);
        foreach (string slotName in slotNames)
        {
            OverrideMaterial(anim, anim.skeleton.FindSlot(slotName), overrideMaterial, overrideFlag);
        }
    }
}

public class SlotOverrideStatus
{
	public System.Collections.Generic.Dictionary<Spine.Slot, bool> overrideInfo;
	public Material overrideMaterial;

	public SlotOverrideStatus()
	{
		overrideInfo = new System.Collections.Generic.Dictionary<Spine.Slot, bool>();
	}

	/// <summary>
	/// A slot that was never flagged counts as not overridden.
	/// </summary>
	public bool IsOverriden(Spine.Slot slot)
	{
		return overrideInfo.ContainsKey(slot) && overrideInfo[slot];
	}

	public void OverrideFlag(Spine.Slot slot, bool flag)
	{
		if (!overrideInfo.ContainsKey(slot))
		{
			overrideInfo.Add(slot, flag);
		}
		else
		{
			overrideInfo[slot] = flag;
		}
	}
}

public class SlotMaterial
{
	public Spine.Slot slot;
	public Material OriginalMaterial;
	public Material OverridenMaterial;

	public SlotMaterial()
	{
	}

	private void CreateOverridenMaterial()
	{
	}
}
