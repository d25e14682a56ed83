/*
 * Instantiates unitPrefab under an FParallelAttachment taken from the skill owner or the skill
 * target, choosing the first attachment whose PosType matches AttachmentPosType. When none
 * matches, Execute returns false and nothing is created. Otherwise CreateUnit parents the new
 * object to that attachment at local origin and activates it. When UnitDef is FProjectile, it also
 * sets the projectile's owner pawn to the skill owner.
 */
using UnityEngine;

namespace LanleNix
{
    public class SkillEffectCreateUnitToParallelAttachment : SkillEffect
    {

        public enum TargetType
        {
            Self,
            Target
        }

        public enum UnitType
        {
            None,
            FProjectile
        }

        [Tooltip("创建单位的类型,None为未指定类型")]
        public UnitType UnitDef = UnitType.None;
                
        [Tooltip("创建单位的prefab")]
        public GameObject unitPrefab;

        [Tooltip("在自己或目标身上创建")]
        public TargetType Target = TargetType.Target;

        [Tooltip("在哪个部分创建")]
        public FParallelAttachment.AttachmentPosType AttachmentPosType = FParallelAttachment.AttachmentPosType.Body;
            
        public override bool Execute(bool isServerNotify = false)
        {
            Transform parattachTrans = GetParaAttachmentTrans();
            if (null == parattachTrans)
            {
                return false;
            }

            CreateUnit(parattachTrans);

            return true;            
        }

        /// <summary>
        /// 获取挂接点的Transform
        /// </summary>
        /// <returns></returns>
        private Transform GetParaAttachmentTrans()
        {
            FParallelAttachment[] paraAttachArry = null;
            // Self reads the owner pawn's ParallelAttachments array, and Target searches the skill
            // target's hierarchy.
            switch (Target)
            {
                case TargetType.Self:
                    FPawn ownerPawn = parentSkill.OwnerPawn;                 
                    if (null != ownerPawn)
                    {
                        paraAttachArry =  ownerPawn.ParallelAttachments;
                    }
                    break;
                case TargetType.Target:
                    GameObject target = parentSkill.skillTarget;
                    // Passing true also finds attachments on inactive child objects.
                    paraAttachArry = target.GetComponentsInChildren<FParallelAttachment>(true);
                    break;
            }

            Transform targetTrans = null;
            if (paraAttachArry != null)
            {
                // The first match in array order wins, and later attachments with the same PosType
                // are ignored.
                for (int i = 0; i < paraAttachArry.Length; ++i)
                {
                    FParallelAttachment para = paraAttachArry[i];
                    if (para.PosType == AttachmentPosType)
                    {
                        targetTrans = para.gameObject.transform;
                        break;
                    }
                }
            }
            return targetTrans;
        }

        /// <summary>
        /// 创建单位
        /// </summary>
        /// <param name="targetTrans">增加单位的挂点</param>
        private void CreateUnit(Transform targetTrans)
        {
            // The object is created at the attachment's position and then set to local zero after
            // parenting, so its world position stays the same.
            GameObject createdObj = (GameObject)GameObject.Instantiate(unitPrefab, targetTrans.position, Quaternion.identity);


            //挂到目标gameobject下
            createdObj.transform.parent = targetTrans;
            createdObj.transform.localPosition = new Vector3(0, 0, 0);
            //默认创建后是启动状态
            createdObj.SetActive(true);
            
            // None means no component is set up after creation.
            if (UnitDef == UnitType.None)
            {              
                return;
            }

            switch (UnitDef)
            {
                case UnitType.FProjectile:
                    FProjectile proj = createdObj.GetComponent<FProjectile>();
                    // A prefab without FProjectile is left as created.
                    if (null != proj)
                    {                        
                        proj.ownerPawn = this.parentSkill.OwnerPawn;
                    }
                    break;

                default:
                    break;
            }
        }

        
    }
}
