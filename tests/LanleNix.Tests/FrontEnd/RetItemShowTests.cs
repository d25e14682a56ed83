/*
 * Shows the UIPopRetItemShow popup while its object is inactive and checks the tween it sets up:
 * from the object's local position (500, 20, 0) to (164, 20, 0), so only x changes.
 */
using UnityEngine;
using Xunit;

namespace LanleNix.Tests.FrontEnd
{
    public class RetItemShowTests
    {
        [Fact]
        public void TheFirstShowOfAHiddenPopupSlidesFromItsScenePosition()
        {
            GameObject go = new GameObject("RetItemShow");
            go.AddComponent<TweenPosition>();
            go.SetActive(false);
            UIPopRetItemShow popup = go.AddComponent<UIPopRetItemShow>();
            go.transform.localPosition = new Vector3(500f, 20f, 0f);

            popup.OnShowRetItems(new WeaponDetail_TssSdt(), WeaponDecomposeType.DecomposeTypeNull, LocalRetItems.LearnType.Learn_Type_GOLD);
            TweenPosition tween = go.GetComponent<TweenPosition>();
            Assert.Equal(new Vector3(500f, 20f, 0f), tween.from);
            Assert.Equal(new Vector3(164f, 20f, 0f), tween.to);
        }
    }
}
