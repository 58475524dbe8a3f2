/*
 * Checks how the Spine helpers swap materials on one object whose skeleton has the slots wingL,
 * wingR and tail. SpineMaterialSwitcher gives every submesh separator page the disabled material.
 * SpineMeshUtils has mapped slots overridden at start. SubmeshMaterialOverrider hands out
 * overridden or original materials per slot.
 */
using System.Collections.Generic;
using System.Linq;
using Spine;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    public class SpineTest : EngineTest
    {
        [Fact]
        public void SeparatorPagesGetTheDisabledMaterialAndOverriddenSlotsTheOverriddenOne()
        {
            var data = ScriptableObject.CreateInstance<SkeletonDataAsset>();
            foreach (string slot in new[] { "wingL", "wingR", "tail" }) data.GetSkeletonData(false).Slots.Add(new SlotData(slot));
            GameObject go = Root("Spine");
            var anim = go.AddComponent<SkeletonAnimation>();
            anim.skeletonDataAsset = data;
            var disabled = new Material(Shader.Find("Disabled"));
            Set(go.AddComponent<SpineMaterialSwitcher>(), "disabledSlotMaterial", disabled);
            // The separator slots hold a region, an empty slot, a mesh and a skinned mesh, each
            // real attachment on its own page.
            var pages = new[] { new AtlasPage(), new AtlasPage(), new AtlasPage() };
            foreach (Attachment a in new Attachment[] {
                new RegionAttachment("r") { RendererObject = new AtlasRegion { page = pages[0] } }, null,
                new MeshAttachment("m") { RendererObject = new AtlasRegion { page = pages[1] } },
                new SkinnedMeshAttachment("s") { RendererObject = new AtlasRegion { page = pages[2] } } })
                anim.submeshSeparatorSlots.Add(new Slot(new SlotData(a == null ? "empty" : a.Name)) { attachment = a });
            var utils = go.AddComponent<SpineMeshUtils>();
            Shader shader = Shader.Find("Grey");
            Set(utils, "overridenShader", shader);
            utils.disabledAtStart.Add("wing");
            // disabledAtStart holds wing. The mappings group wingL and wingR under obj_wing and
            // put tail under obj_tail.
            utils.SlotMapping = new[]
            {
                new SpineMeshUtils.BoneSlotsMapping { boneName = "obj_wing", slotsList = new List<string> { "wingL", "wingR" } },
                new SpineMeshUtils.BoneSlotsMapping { boneName = "obj_tail", slotsList = new List<string> { "tail" } },
            };
            // Activation comes after every field is set, so the components' start-up code sees the
            // configured values.
            go.SetActive(true);

            Engine.Step();

            Assert.All(pages, p => Assert.Same(disabled, p.rendererObject));
            // Only the three attachments log an apply; the empty slot logs none.
            Assert.Equal(new[] { "[0] Apply to r", "[1] Apply to m", "[2] Apply to s" }, Log.Where(l => l.Contains("Apply")));
            var original = new Material(Shader.Find("Spine/Skeleton")) { name = "page" };
            SubmeshMaterialOverrider overrider = SubmeshMaterialOverrider.Instance;
            Slot wingL = anim.skeleton.FindSlot("wingL"), wingR = anim.skeleton.FindSlot("wingR"), tail = anim.skeleton.FindSlot("tail");
            // wingL gets a material with the override shader, named after the original plus
            // _OVERRIDEN. wingR gets that same material, and tail keeps the original.
            Material grey = overrider.GetUpdatedMaterial(anim, wingL, original);
            Assert.Same(shader, grey.shader);
            Assert.Equal("page_OVERRIDEN", grey.name);
            Assert.Same(grey, overrider.GetUpdatedMaterial(anim, wingR, original));
            Assert.Same(original, overrider.GetUpdatedMaterial(anim, tail, original));

            // tail is overridden and then switched off again. Through GetUpdatedMaterial_XXX only
            // wingL shows the shader, and wingR comes back as the original.
            overrider.OverrideSlots(anim, new List<string> { "wingL", "tail" }, shader, true);
            overrider.OverrideSlots(anim, new List<string> { "tail" }, shader, false);

            Assert.Same(shader, overrider.GetUpdatedMaterial_XXX(anim, wingL, original).shader);
            Assert.Same(original, overrider.GetUpdatedMaterial_XXX(anim, wingR, original));
            Assert.Same(original, overrider.GetUpdatedMaterial_XXX(anim, tail, original));
            // Destroy takes effect at the end of the frame, so one step runs before checking that
            // wingL no longer gets an override.
            Object.Destroy(go);
            Engine.Step();
            Assert.Same(original, overrider.GetUpdatedMaterial(anim, wingL, original));
        }
    }
}
