/*
 * Marks a navigation point whose position and rotation subclasses can override. On arrival it
 * hands the arriving object to each RouteTrigger and TriggerBase component on the same GameObject.
 */
using UnityEngine;

public class FWayPoint : MonoBehaviour {
  public virtual Vector3 GetPosition() {
    return transform.position;
  }

  public virtual Quaternion GetRotation() {
    return transform.rotation;
  }
	
  /// <summary>
  /// 导航点到达的响应
  /// </summary>
  public virtual void OnReached(GameObject sender) {
    if (null != sender) {
      RouteTrigger[] triggers = gameObject.GetComponents<RouteTrigger>();
      if (null != triggers) {
        for(int i=0; i<triggers.Length; i++) {
          // The argument order differs: RouteTrigger receives the waypoint then the sender, while
          // TriggerBase receives the sender then this GameObject. A null sender fires neither.
          triggers[i].OnTrigger(this, sender);
        }
      }
      TriggerBase[] t_triggers = gameObject.GetComponents<TriggerBase>();
      if (null != t_triggers) {
        for (int i = 0; i < t_triggers.Length; i++) {
          t_triggers[i].OnTrigger(sender, gameObject);
        }
      }
    }
  }

  /// <summary>
  /// 辅助绘制范围
  /// </summary>
  public float auxRange = 1f;

  /// <summary>
  /// 是否画出攻击范围
  /// </summary>
  public bool isDrawAttackRange = false;
  public float RotateOffsetY = 0.0f;
}
