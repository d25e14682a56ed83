/*
 * Recreates a popup prefab's object tree in code and returns its manager. Instantiate makes an
 * inactive root, hangs a child for each popup under the manager and stores each created node or
 * component in the field that names it. Node makes and parents a bare child; Part does the same
 * and adds one component, returning the component. The root is switched on only at the end, after
 * everything is wired.
 */
using UnityEngine;

namespace LanleNix.Tests.Jobs
{
    /// <summary>
    /// Builds what the prefab Resources/Reserved/PopMsgBox holds (the project ships no prefabs): the
    /// kept root, the FPopMsgMgr under it and its message box, power box, tips, wait and item-tips
    /// views with the widgets they are wired to.
    /// </summary>
    static class PopMsgBoxPrefab
    {
        public static FPopMsgMgr Instantiate()
        {
            GameObject root = new GameObject("PopMsgBox");
            // While the root is inactive, every child parented under it is inactive in the
            // hierarchy, so Unity holds back Awake and OnEnable of each added component until the
            // final activation.
            root.SetActive(false);
            // Only the manager is returned; the root is reachable as its transform's parent.
            FPopMsgMgr mgr = Part<FPopMsgMgr>(root, "PopMsgMgr");

            mgr.popMsgBox = Part<FPopMsgBox>(mgr.gameObject, "MsgBox");
            FPopMsgBox box = mgr.popMsgBox;
            // The view node is made through Part so that the view object itself carries the
            // position tween, while the field keeps the plain GameObject.
            box.MsgBoxView = Part<TweenPosition>(box.gameObject, "View").gameObject;
            box.btnConfirm = Node(box.MsgBoxView, "BtnConfirm");
            box.btnCancel = Node(box.MsgBoxView, "BtnCancel");
            box.btnClose = Node(box.MsgBoxView, "BtnClose");
            box.labConfirm = Part<UILabel>(box.btnConfirm, "Label");
            box.labCancel = Part<UILabel>(box.btnCancel, "Label");
            box.labContent = Part<UILabel>(box.MsgBoxView, "Content");
            box.labTitle = Part<UILabel>(box.MsgBoxView, "Title");
            box.labConfirmText = Part<UILabel>(box.btnConfirm, "Text");
            box.labCancelText = Part<UILabel>(box.btnCancel, "Text");

            mgr.popPowerBox = Part<FPopPowerBox>(mgr.gameObject, "PowerBox");
            FPopPowerBox power = mgr.popPowerBox;
            power.popPowerView = Part<TweenPosition>(power.gameObject, "View").gameObject;
            power.rejectPowerView = Node(power.popPowerView, "Reject");
            power.givePowerView = Node(power.popPowerView, "Give");
            power.btnRejctNo = Node(power.rejectPowerView, "BtnNo");
            power.btnRejectYes = Node(power.rejectPowerView, "BtnYes");
            power.btnGiveNo = Node(power.givePowerView, "BtnNo");
            power.btnGiveYes = Node(power.givePowerView, "BtnYes");
            power.labUserTo = Part<UILabel>(power.popPowerView, "User");
            power.imgUser = Part<UITexture>(power.popPowerView, "Head");

            mgr.popTips = Part<FPopTips>(mgr.gameObject, "Tips");
            FPopTips tips = mgr.popTips;
            tips.view = Node(tips.gameObject, "View");
            tips.labTips = Part<UILabel>(tips.view, "Label");
            // The tips label's object also gets an alpha tween and a position tween; no field is
            // set to either of them.
            tips.labTips.gameObject.AddComponent<TweenAlpha>();
            tips.labTips.gameObject.AddComponent<TweenPosition>();
            tips.background = Node(tips.view, "Background");

            mgr.popWait = Part<FPopWait>(mgr.gameObject, "Wait");
            FPopWait wait = mgr.popWait;
            wait.WaitBoxView = Node(wait.gameObject, "View");
            wait.labWaitContent = Part<UILabel>(wait.WaitBoxView, "Content");
            wait.rolling = Node(wait.WaitBoxView, "Rolling");
            wait.labBg = Part<UISprite>(wait.WaitBoxView, "Background");

            mgr.popItemTips = Part<FPopItemTips>(mgr.gameObject, "ItemTips");
            FPopItemTips item = mgr.popItemTips;
            item.view = Part<TweenPosition>(item.gameObject, "View").gameObject;
            item.itemGo = Node(item.view, "Item");
            item.labTips = Part<UILabel>(item.view, "Label");
            item.itemIcon = Part<UITexture>(item.itemGo, "Icon");
            item.itemColor = Part<UISprite>(item.itemGo, "Color");
            item.suipian = Node(item.itemGo, "Piece");
            item.background = Part<UISprite>(item.view, "Background");
            item.xianshiGo = Node(item.view, "Limited");
            item.multiLenTips = Part<UILabel>(item.view, "MultiLine");

            // Activation comes last, so Awake and OnEnable run on components whose references are
            // all filled in.
            root.SetActive(true);
            return mgr;
        }

        static GameObject Node(GameObject parent, string name)
        {
            GameObject go = new GameObject(name);
            // Assigning parent keeps the world transform; each node starts at the origin under
            // parents at the origin, so local and world values stay equal.
            go.transform.parent = parent.transform;
            return go;
        }

        static T Part<T>(GameObject parent, string name) where T : Component
        {
            // Callers that need the node instead of the component take its gameObject.
            return Node(parent, name).AddComponent<T>();
        }
    }
}
