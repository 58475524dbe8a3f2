/*
 * Each frame, goes through the skeleton's submesh separator slots and, for each one holding a
 * region, mesh or skinned mesh attachment, sets that attachment's atlas page renderer object to
 * disabledSlotMaterial, logging every slot it changes.
 */
using UnityEngine;
using Spine;

[RequireComponent(typeof(SkeletonAnimation))]
public class SpineMaterialSwitcher : MonoBehaviour {
	[SerializeField]
	private Material disabledSlotMaterial;

	private SkeletonAnimation skeletonAnimation;

	// Use this for initialization
	void Awake () {
		this.skeletonAnimation = GetComponent<SkeletonAnimation> ();
	}
	
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
		var slotSeparatorList = skeletonAnimation.submeshSeparatorSlots;
		var count = 0;
		foreach (var slot in slotSeparatorList) {
			var attachment = slot.attachment;
			object rendererObject;
			if (attachment is RegionAttachment) {
				rendererObject = ((RegionAttachment)attachment).RendererObject;
			} else if (attachment is MeshAttachment) {
				rendererObject = ((MeshAttachment)attachment).RendererObject;
			} else if (attachment is SkinnedMeshAttachment) {
				rendererObject = ((SkinnedMeshAttachment)attachment).RendererObject;
			} else {
				// An empty slot or any other attachment type fails every check, so it is skipped
				// and not counted.
				continue;
			}
			
			// The count restarts at 0 each frame and numbers only the slots that get changed.
			Debug.Log ("[" + (count++) + "] Apply to " + slot.ToString ());
			
			((AtlasRegion)rendererObject).page.rendererObject = disabledSlotMaterial;
		}
	}
}
