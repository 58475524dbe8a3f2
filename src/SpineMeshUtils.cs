/*
 * A per-skeleton helper that swaps chosen Spine slots to copies of their materials that use
 * overridenShader. In Start it registers with the SubmeshMaterialOverrider singleton and marks the
 * slots of every bone listed in disabledAtStart as overridden, finding those slots through
 * SlotMapping. The overrider then calls GetOverridenMaterial to get either the original material
 * or the shader-swapped copy. Copies are cached per original material and destroyed with this
 * component.
 */
using UnityEngine;
using Spine.Unity;

[System.Serializable]
[RequireComponent(typeof(SkeletonAnimation))]
public class SpineMeshUtils : MonoBehaviour
{
    /// <summary>
    /// Serialized link from a bone name to the slot names whose materials follow that bone's
    /// override.
    /// </summary>
    [System.Serializable]
    public class BoneSlotsMapping
    {
        public string boneName;
        public System.Collections.Generic.List<string> slotsList;
    }

    [SerializeField]
    private Shader overridenShader;

    [SerializeField]
    public System.Collections.Generic.List<string> disabledAtStart = new System.Collections.Generic.List<string>();

    [SerializeField]
    public BoneSlotsMapping[] SlotMapping;

    [SerializeField]
    public string baseName;

    private SkeletonRenderer spineAnimation;
    private SubmeshMaterialOverrider matOverrider;

    private System.Collections.Generic.Dictionary<string, bool> slotOverridenStatus;
    private System.Collections.Generic.Dictionary<Material, Material> cachedOverridenMaterials;

    private void Awake()
    {
        //Get our components, set our variables
        spineAnimation = GetComponent<SkeletonAnimation>();
        matOverrider = SubmeshMaterialOverrider.Instance;

        cachedOverridenMaterials = new System.Collections.Generic.Dictionary<Material, Material>();
        slotOverridenStatus = new System.Collections.Generic.Dictionary<string, bool>();
    }

    private void Start()
    {
        matOverrider.RegisterSpineMeshUtils(spineAnimation, this);

        foreach (string slotName in disabledAtStart)
        {
            // The obj_ prefix is added here and removed again by SetBoneOverride's Substring(4).
            // So SlotMapping bone names must carry the prefix, while disabledAtStart holds the
            // bare names.
            SetBoneOverride("obj_" + slotName, true);
        }
    }

    private void OnDestroy()
    {
        matOverrider.UnregisterSpineMeshUtils(spineAnimation);
        // The cached copies were created with new Material, so they are destroyed here.
        foreach (Material mat in cachedOverridenMaterials.Values) { Destroy(mat); }
    }

    public Material GetOverridenMaterial(Spine.Slot slot, Material originalMaterial)
    {
        //Not overriden, return original
        if (!slotOverridenStatus.ContainsKey(slot.Data.Name)) { return originalMaterial; }
        // A slot that was recorded with false also keeps its original material.
        if (slotOverridenStatus[slot.Data.Name] == false) { return originalMaterial; }

        //If it's overriden, we're good, return the overridden version
        if (cachedOverridenMaterials.ContainsKey(originalMaterial)) { return cachedOverridenMaterials[originalMaterial]; }

        //Doesn't exist, make the overridden version
        Material mat = new Material(originalMaterial);
        mat.name = mat.name + "_OVERRIDEN";
        mat.shader = overridenShader;

        // One copy is shared by every overridden slot that uses the same original material.
        cachedOverridenMaterials.Add(originalMaterial, mat);
        return mat;
    }

    public void SetBoneOverride(string boneName, bool flag)
    {
        // just to check if it's present in "disabled at start" list and perform
        // initial stuff (in our case - override appropriate slots)
        if (!disabledAtStart.Contains(boneName.Substring(4))) return;

        // Only the first mapping with a matching bone name is applied.
        for (int i = 0; i < SlotMapping.Length; ++i)
        {
            if (SlotMapping[i].boneName == boneName)
            {
                //Override all associated mesh slots!
                foreach (string slotName in SlotMapping[i].slotsList)
                {
                    overrideSlot(slotName, flag);
                }

                break;
            }
        }
    }

    private void overrideSlot(string slotName, bool flag)
    {
        // Works as add-or-update. The flag is stored per slot name, so slots shared by several
        // bones take the last value set.
        if (!slotOverridenStatus.ContainsKey(slotName))
        {
            slotOverridenStatus.Add(slotName, flag);
            return;
        }

        slotOverridenStatus[slotName] = flag;
    }
}
