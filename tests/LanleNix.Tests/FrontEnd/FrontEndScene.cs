using UnityEngine;

namespace LanleNix.Tests.FrontEnd
{
    // The front end's scene as far as the tests need it, joined as its scene and prefabs join it:
    // the UI root with the HUD, the UI loader (with no server it makes the role's offline data) and
    // the state manager, a UI camera, and the storage selection panel.
    static class FrontEndScene
    {
        public static GameObject Open()
        {
            Game.Boot();
            GameObject root = new GameObject("UI Root");
            root.SetActive(false);
            root.AddComponent<FFrontEndHUD>();
            root.AddComponent<FFrontEndUILoader>();
            // Its Start opens the login screen, which needs the sign-in SDK's answer; the screens
            // these tests go through come after it and leave it out of the history.
            root.AddComponent<FFEStateManager>().enabled = false;
            GameObject camera = Child(root, "_UICamera");
            camera.AddComponent<Camera>();
            camera.AddComponent<UICamera>();

            FUIStorageSelectPanel select = Child(root, "StorageSelect").AddComponent<FUIStorageSelectPanel>();
            select.subTypeNewerTips = new GameObject[0];
            select.subTypeRecommTips = new GameObject[0];
            select.NumLabel = Child(select.gameObject, "Num").AddComponent<UILabel>();
            select.ListScrollView = Child(select.gameObject, "List").AddComponent<FScrollView>();
            select.ListScrollView.panel = select.ListScrollView.gameObject.AddComponent<UIPanel>();
            select.ListScrollView.scrollView = select.ListScrollView.gameObject.AddComponent<UIScrollView>();
            root.SetActive(true);
            // The screen history outlives the scene; signing in clears it, as here.
            FFEStateManager.Instance.ClearData();
            return root;
        }

        public static void Close(GameObject root)
        {
            Object.Destroy(root);
            PlayerLoop.RunFrame();
        }

        static GameObject Child(GameObject parent, string name)
        {
            GameObject child = new GameObject(name);
            child.transform.parent = parent.transform;
            return child;
        }
    }
}
