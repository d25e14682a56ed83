/*
 * FUIDragView is driven straight through its press and drag handlers, with no input system. Each
 * view is built on a fresh object with its own content transform. A finish callback records
 * whether a release turned a page and which way.
 */
using UnityEngine;
using Xunit;

namespace LanleNix.Tests.FrontEnd
{
    public class DragViewTests
    {
        private static FUIDragView MakeView(out GameObject handle, out Transform content)
        {
            handle = new GameObject("DragView");
            FUIDragView view = handle.AddComponent<FUIDragView>();
            content = new GameObject("Content").transform;
            view.viewTransform = content;
            // One frame lets the new component's Start run before the tests press it.
            UnityEngine.PlayerLoop.RunFrame();
            return view;
        }

        [Fact]
        public void AFarDragReportsAPageTurnTowardsTheDragOnRelease()
        {
            GameObject handle;
            Transform content;
            FUIDragView view = MakeView(out handle, out content);
            bool? forward = null;
            view.SetDragFinishCall(delegate(bool isForward) { forward = isForward; });

            view.OnPressView(handle, true);
            view.OnDragView(handle, new Vector2(-200f, 0f));
            // Drags add up along x: -200 twice moves the content to -400, and releasing after so
            // far a drag reports forward (true).
            view.OnDragView(handle, new Vector2(-200f, 10f));
            Assert.Equal(-400f, content.localPosition.x);
            view.OnPressView(handle, false);
            Assert.True(forward);

            forward = null;
            view.OnPressView(handle, true);
            // A drag of 80 to the right is expected to report a backward turn (false).
            view.OnDragView(handle, new Vector2(80f, 0f));
            view.OnPressView(handle, false);
            Assert.False(forward);
        }

        [Fact]
        public void APlainTapAfterAFastFlickTurnsNoPage()
        {
            GameObject handle;
            Transform content;
            FUIDragView view = MakeView(out handle, out content);
            int calls = 0;
            view.SetDragFinishCall(delegate(bool isForward) { calls++; });

            view.OnPressView(handle, true);
            view.OnDragView(handle, new Vector2(-80f, 0f));
            view.OnPressView(handle, false);
            Assert.Equal(1, calls);

            // A press and release with no drag between must not call the finish callback again.
            view.OnPressView(handle, true);
            view.OnPressView(handle, false);
            Assert.Equal(1, calls);
        }

        [Fact]
        public void AShortOrSteepDragTurnsNoPageAndTheViewSpringsBack()
        {
            GameObject handle;
            Transform content;
            FUIDragView view = MakeView(out handle, out content);
            int calls = 0;
            view.SetDragFinishCall(delegate(bool isForward) { calls++; });

            view.OnPressView(handle, true);
            view.OnDragView(handle, new Vector2(-30f, 0f));
            // This drag is steeper than it is wide (60 up, 30 across) and does not move the
            // content, which stays at -30; so short a drag reports no turn.
            view.OnDragView(handle, new Vector2(-30f, 60f));
            Assert.Equal(-30f, content.localPosition.x);
            view.OnPressView(handle, false);
            Assert.Equal(0, calls);

            // The loop is bounded at 200 frames, so a view that never springs back fails the
            // assert instead of hanging.
            for (int i = 0; i < 200 && content.localPosition.x != 0f; i++)
            {
                UnityEngine.PlayerLoop.RunFrame();
            }
            Assert.Equal(0f, content.localPosition.x);
        }
    }
}
