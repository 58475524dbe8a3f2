/*
 * Checks small visual components by stepping the engine and reading what they change: a material's
 * _Scroll value over time, a trumpet's squash scale, gradient colours on vertices, and transforms
 * marked changed while a clip plays. It also checks the sorting, scaling, bounds and curve
 * helpers, and the completion events of a loading screen. Times come from Seconds and Frames,
 * which run 60 frames per second.
 */
using System.Collections.Generic;
using System.Linq;
using Assets.Scripts;
using Assets.Scripts.Utils;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Game.Tests
{
    public class EffectsTest : EngineTest
    {
        [Fact]
        public void EffectsPulseSweepColourAndMarkWhileTheyPlay()
        {
            GameObject root = Root("Effects", typeof(ControlAnimation), typeof(Image), typeof(WinStarsFlash), typeof(Gradient));
            root.GetComponent<ControlAnimation>().Variation = 0.1f;
            var trumpet = Child(root, "Trumpet", typeof(TrumpetsAnimation)).GetComponent<TrumpetsAnimation>();
            var animation = Child(root, "Animated", typeof(Animation)).GetComponent<Animation>();
            animation.AddClip(new AnimationClip { length = 1 }, "Show");
            var fix = animation.gameObject.AddComponent<AnimationFix>();
            Set(fix, "_graphics", new List<Graphic> { root.GetComponent<Image>() });
            Set(fix, "_transforms", new List<Transform> { root.transform });
            root.SetActive(true);
            // No material is assigned to the Image, so this is the default material that every
            // graphic shares. The scroll value is read from it.
            Material mat = root.GetComponent<Image>().material;

            // Expected timeline: the scroll stays near 0 for the first second, passes 1.5 by the
            // third, holds still for two more seconds and is negative again after the sixth.
            Seconds(1);
            Assert.InRange(mat.GetFloat("_Scroll"), -0.1f, 0.1f);
            Seconds(2);
            float swept = mat.GetFloat("_Scroll");
            Assert.True(swept > 1.5f);
            Seconds(2);
            Assert.Equal(swept, mat.GetFloat("_Scroll"));
            Seconds(1);
            Assert.True(mat.GetFloat("_Scroll") < 0);

            trumpet.StartAnimation();
            // Starting sets the first squash at once. Ten frames later the scale has come halfway
            // back toward 1.
            Assert.Equal(new Vector3(1.1f, 0.9f, 1), trumpet.transform.localScale);
            Frames(10);
            Assert.Equal(new Vector3(1.05f, 0.95f, 1), trumpet.transform.localScale);
            // Stopping brings the scale back to exactly one within two frames.
            trumpet.StopAnimation();
            Frames(2);
            Assert.Equal(Vector3.one, trumpet.transform.localScale);

            var verts = new List<UIVertex>();
            // The vertices are listed top, bottom, middle, so the result must follow each vertex's
            // height and not its place in the list.
            foreach (float y in new[] { 2f, 0f, 1f }) verts.Add(new UIVertex { position = new Vector3(0, y, 0) });
            root.GetComponent<Gradient>().ModifyVertices(verts);
            // Green goes from 255 at the highest vertex (y 2) to 0 at the lowest (y 0). The middle
            // vertex gets 127, which is half of 255 with the fraction dropped.
            Assert.Equal(new byte[] { 255, 0, 127 }, verts.Select(v => v.color.g));

            animation.Play("Show");
            // hasChanged is cleared before each step, so afterwards it shows only what that step
            // did.
            root.transform.hasChanged = false;
            Engine.Step();
            // While the one-second Show clip plays, the listed root transform is marked changed
            // each step. After the clip ends it is no longer marked.
            Assert.True(root.transform.hasChanged);
            Seconds(1);
            root.transform.hasChanged = false;
            Engine.Step();
            Assert.False(root.transform.hasChanged);
        }

        [Fact]
        public void HelpersSetSortingScaleBoundsAndCurves()
        {
            var cam = new GameObject("Camera", typeof(Camera));
            cam.tag = "MainCamera";
            GameObject root = Root("Helpers", typeof(MeshRenderer), typeof(SortingLayerFix), typeof(Canvas), typeof(OrderInSortingLayer));
            Set(root.GetComponent<SortingLayerFix>(), "_sortingLayerName", "Front");
            Set(root.GetComponent<SortingLayerFix>(), "_sortingOrder", 4);
            root.GetComponent<OrderInSortingLayer>().orderLayer = 7;
            // The mesh below this object is expected to end up on the GUI layer with order 100,
            // whatever it had before.
            GameObject changed = Child(root, "Changed", typeof(SortOrderChanger));
            var mesh = Child(changed, "Mesh", typeof(MeshRenderer)).GetComponent<MeshRenderer>();
            root.transform.position = new Vector3(2, 0, 0);
            mesh.transform.position = new Vector3(4, 0, 0);
            var fitters = new List<Transform>();
            var envelope = SpriteAspectFitter.AspectMode.EnvelopeParent;
            // At 100 pixels per unit the sprites are 1 or 4 units wide and 1 unit high. Two of
            // them envelope the parent and one fits inside it.
            foreach (var (width, mode) in new[] { (100f, envelope), (400f, envelope), (400f, SpriteAspectFitter.AspectMode.FitInParent) })
            {
                GameObject go = Child(root, "Sprite", typeof(SpriteRenderer));
                go.GetComponent<SpriteRenderer>().sprite = Sprite.Create(new Texture2D(1, 1), new Rect(0, 0, width, 100), Vector2.zero, 100);
                Set(go.AddComponent<SpriteAspectFitter>(), "m_AspectMode", mode);
                fitters.Add(go.transform);
            }
            root.AddComponent<GroupedBounds>();
            root.SetActive(true);
            Engine.Step();

            Assert.Equal("Front", root.GetComponent<MeshRenderer>().sortingLayerName);
            Assert.Equal(4, root.GetComponent<MeshRenderer>().sortingOrder);
            Assert.Equal(7, root.GetComponent<Canvas>().sortingOrder);
            Assert.Equal("GUI", mesh.sortingLayerName);
            Assert.Equal(100, mesh.sortingOrder);
            // The expected scales fit a view 10 units high with a 1024/768 aspect. A 1x1 sprite
            // needs 13.33 to cover the width. A 4x1 sprite covers it at 10, where the height
            // decides. Fitting the 4x1 sprite inside needs 13.33 / 4 = 3.33.
            Assert.Equal(10 * 1024 / 768f, fitters[0].localScale.x, 3);
            Assert.Equal(10, fitters[1].localScale.y, 3);
            Assert.Equal(10 * 1024 / 768f / 4, fitters[2].localScale.x, 3);
            Bounds bounds = root.GetComponent<GroupedBounds>().TotalBounds;
            // The expected bounds run from x 1.5 to 4.5, so the centre is 3 and the width 3. That
            // matches unit-wide boxes at the root's x 2 and the mesh's x 4.
            Assert.Equal(new Vector3(3, 0, 0), bounds.center);
            Assert.Equal(new Vector3(3, 1, 1), bounds.size);

            var points = new[] { Vector3.zero, new Vector3(1, 2, 0), new Vector3(2, 0, 0) };
            // Three input points at a factor of 2 give six points, and the curve ends exactly on
            // the last input point.
            Vector3[] curve = Curve.MakeSmooth(points, 2);
            Assert.Equal(6, curve.Length);
            Assert.Equal(new Vector3(0.8f, 0.96f, 0), curve[2]);
            Assert.Equal(points[2], curve[5]);
            Assert.Equal(new Vector3(1, 1, 0), Curve.MakeSmooth(points, 0)[1]);
        }

        [Fact]
        public void AbcLoadingScreenShowsAndHidesAndRaisesItsCompletionEvents()
        {
            var screen = Root("Loading", typeof(AbcLoadingScreen)).GetComponent<AbcLoadingScreen>();
            var shown = new List<bool>();
            // Each listener records whether the object is active when its event fires. Both events
            // fire inside Show and Hide, with no frames stepped.
            screen.ShowCompleted.AddListener(() => shown.Add(screen.gameObject.activeSelf));
            screen.HideCompleted.AddListener(() => shown.Add(screen.gameObject.activeSelf));

            screen.Show();
            screen.Hide();

            Assert.Equal(new[] { true, false }, shown);
        }
    }
}
