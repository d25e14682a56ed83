/*
 * Builds the friend-detail reply in the TDR wire form and reads it back: a role id, nested player
 * and role records, up to 3 companion records, an optional vehicle, and a run of scores and lists
 * added in later schema versions. pack and unpack walk the fields in the same fixed order and stop
 * at the first error. Members whose VERSION_ constant is above the effective cutVer are left out
 * when packing; when unpacking they are reset to 0 or through construct() instead of being read.
 * Variable arrays are preceded by their Int32 count, and unpack reallocates each one to exactly
 * that count.
 */
using System;
using tsf4g_tdr_csharp;

// 好友详情
namespace protocol
{
    public class FriendDetailRes : tsf4g_csharp_interface, IPackable, IUnpackable
    {
        public static readonly uint BASEVERSION = 1;
        /// <summary>
        /// Each VERSION_ constant is the lowest cutVer at which that member is on the wire. For
        /// example, cutVer 200 includes the whole 155 group but not iPveTotalStar (205) or anything
        /// later; cutVer 600 adds iLmId and iLmGrade (595) but still leaves out the titles (613)
        /// and the team member (652).
        /// </summary>
        public static readonly uint CURRVERSION = 674; public static readonly uint VERSION_iChlgMaxScore = 155; public static readonly uint VERSION_iChlgMaxNo = 155; public static readonly uint VERSION_iChlgMaxNoSubLv = 155; public static readonly uint VERSION_iPvpMaxLadderLv = 155; public static readonly uint VERSION_iPvpMaxMilitaryLv = 155; public static readonly uint VERSION_stHandbookInfo = 155; public static readonly uint VERSION_iAchieveNum = 155; public static readonly uint VERSION_astAchieveFinish = 155; public static readonly uint VERSION_iPveTotalStar = 205; public static readonly uint VERSION_iFreeMoveMaxLadderLv = 482; public static readonly uint VERSION_iLmId = 595; public static readonly uint VERSION_iLmGrade = 595; public static readonly uint VERSION_iTitleNum = 613; public static readonly uint VERSION_astTitles = 613; public static readonly uint VERSION_stTeamMember = 652; 

        public UInt64 ullRoleID;
        public FriendPlayerInfo stFriendPlayerInfo = new FriendPlayerInfo();
        public FriendRoleInfo stFriendRoleInfo = new FriendRoleInfo();
        public Int32 iLansquenetNum;
        /// <summary>
        /// Created with capacity 3, matching the upper bound checked on iLansquenetNum. unpack
        /// replaces it with an array exactly iLansquenetNum long.
        /// </summary>
        public FriendLansquenetInfo[] astFriendLansquenetInfo = new FriendLansquenetInfo[3];
        /// <summary>
        /// Used as a presence flag: stFriendVehicleInfo is packed or unpacked only when this equals
        /// 1.
        /// </summary>
        public Int32 iVehicleNum;
        public VehicleDetail stFriendVehicleInfo = new VehicleDetail();
        public Int32 iPvePassID;
        public Int32 iChlgMaxScore;
        public Int32 iChlgMaxNo;
        public Int32 iChlgMaxNoSubLv;
        public Int32 iPvpMaxLadderLv;
        public Int32 iPvpMaxMilitaryLv;
        public HandbookInfo stHandbookInfo = new HandbookInfo();
        public Int32 iAchieveNum;
        /// <summary>
        /// Capacity 300 is the same limit enforced on iAchieveNum. unpack shrinks the array to the
        /// count read.
        /// </summary>
        public AchieveFinish[] astAchieveFinish = new AchieveFinish[300];
        public Int32 iPveTotalStar;
        public Int32 iFreeMoveMaxLadderLv;
        public Int32 iLmId;
        public Int32 iLmGrade;
        public Int32 iTitleNum;
        /// <summary>
        /// Capacity 100 is the same limit enforced on iTitleNum.
        /// </summary>
        public TitleInfo[] astTitles = new TitleInfo[100];
        public TeamMemberDetail stTeamMember = new TeamMemberDetail();

        /// <summary>
        /// Fills every slot up front, so pack can reach any element up to an array's capacity
        /// without a null element.
        /// </summary>
        public FriendDetailRes()
        {
            for (int i = 0; i < 3; ++i)
            {
                this.astFriendLansquenetInfo[i] = new FriendLansquenetInfo();
            }

            for (int i = 0; i < 300; ++i)
            {
                this.astAchieveFinish[i] = new AchieveFinish();
            }

            for (int i = 0; i < 100; ++i)
            {
                this.astTitles[i] = new TitleInfo();
            }
        }

        /// <summary>
        /// Returns TDR_NO_ERROR and changes no field.
        /// </summary>
        public TdrError.ErrorType construct()
        {
            TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;

            return iRet;
        }

        /// <summary>
        /// Rejects a null or empty array, or a size larger than the array. On success it copies
        /// back the writer's buffer and the bytes used; on failure usedSize keeps its old value.
        /// </summary>
        public TdrError.ErrorType pack(ref Byte[] buffer, int size, ref int usedSize, uint cutVer)
        {
            if (null == buffer || 0 == buffer.GetLength(0) || size > buffer.GetLength(0))
            {
                return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
            }

            TdrWriteBuf destBuf = new TdrWriteBuf(ref buffer, size);
            TdrError.ErrorType iRet = this.pack(ref destBuf, cutVer);
            if (TdrError.ErrorType.TDR_NO_ERROR == iRet)
            {
                buffer = destBuf.getBeginPtr();
                usedSize = destBuf.getUsedSize();
            }

            return iRet;
        }

        /// <summary>
        /// Field order here is the wire layout, and unpack must read in exactly this order.
        /// Inserting a field in only one of the two methods would shift every later field.
        /// </summary>
        public TdrError.ErrorType pack(ref TdrWriteBuf destBuf, uint cutVer)
        {
            TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;

            // 0 and anything above 674 mean the newest layout. The clamped value is what the
            // nested pack calls receive.
            if (System.UInt32.MinValue == cutVer || CURRVERSION < cutVer)
            {
                cutVer = CURRVERSION;
            }

            if (BASEVERSION > cutVer)
            {
                return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
            }

            // The first five fields are written for every cutVer. The version checks start with
            // iChlgMaxScore.
            iRet = destBuf.writeUInt64(this.ullRoleID);

            if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;
            }

            iRet = this.stFriendPlayerInfo.pack(ref destBuf, cutVer);
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;
            }

            iRet = this.stFriendRoleInfo.pack(ref destBuf, cutVer);
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;
            }

            // The count goes out ahead of the records so unpack knows how many
            // FriendLansquenetInfo entries follow.
            iRet = destBuf.writeInt32(this.iLansquenetNum);

            if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;
            }

            // Valid counts are 0 to 3. A count of 0 writes no companion records.
            if (0 > this.iLansquenetNum)
            {
                return TdrError.ErrorType.TDR_ERR_MINUS_REFER_VALUE;
            }

            if (3 < this.iLansquenetNum)
            {
                return TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
            }

            // Also guards against a shorter array. After an unpack the array length equals the
            // count that was read, so raising the count later without reallocating fails here.
            if (this.astFriendLansquenetInfo.Length < this.iLansquenetNum)
            {
                return TdrError.ErrorType.TDR_ERR_VAR_ARRAY_CONFLICT;
            }

            for (int i = 0; i < this.iLansquenetNum; ++i)
            {
                iRet = this.astFriendLansquenetInfo[i].pack(ref destBuf, cutVer);
                if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
                {
                    return iRet;
                }
            }
            iRet = destBuf.writeInt32(this.iVehicleNum);

            if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;
            }

            // Any value other than exactly 1 (0, 2 or negative) writes only the count and no
            // vehicle record.
            if (1 == this.iVehicleNum)
            {
                iRet = this.stFriendVehicleInfo.pack(ref destBuf, cutVer);
                if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
                {
                    return iRet;
                }
            }

            iRet = destBuf.writeInt32(this.iPvePassID);

            if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;
            }

            // From this point every member is written only when cutVer is at least its VERSION_
            // constant.
            if (VERSION_iChlgMaxScore <= cutVer)
            {
                iRet = destBuf.writeInt32(this.iChlgMaxScore);

                if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
                {
                    return iRet;
                }

            }

            if (VERSION_iChlgMaxNo <= cutVer)
            {
                iRet = destBuf.writeInt32(this.iChlgMaxNo);

                if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
                {
                    return iRet;
                }

            }

            if (VERSION_iChlgMaxNoSubLv <= cutVer)
            {
                iRet = destBuf.writeInt32(this.iChlgMaxNoSubLv);

                if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
                {
                    return iRet;
                }

            }

            if (VERSION_iPvpMaxLadderLv <= cutVer)
            {
                iRet = destBuf.writeInt32(this.iPvpMaxLadderLv);

                if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
                {
                    return iRet;
                }

            }

            if (VERSION_iPvpMaxMilitaryLv <= cutVer)
            {
                iRet = destBuf.writeInt32(this.iPvpMaxMilitaryLv);

                if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
                {
                    return iRet;
                }

            }

            if (VERSION_stHandbookInfo <= cutVer)
            {
                iRet = this.stHandbookInfo.pack(ref destBuf, cutVer);
                if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
                {
                    return iRet;
                }
            }

            // The achievement count and its array are gated separately, though both start at
            // version 155.
            if (VERSION_iAchieveNum <= cutVer)
            {
                iRet = destBuf.writeInt32(this.iAchieveNum);

                if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
                {
                    return iRet;
                }

            }

            if (VERSION_astAchieveFinish <= cutVer)
            {
                // Valid counts are 0 to 300. A count of 3 packs astAchieveFinish[0] through [2],
                // each as one AchieveFinish record.
                if (0 > this.iAchieveNum)
                {
                    return TdrError.ErrorType.TDR_ERR_MINUS_REFER_VALUE;
                }

                if (300 < this.iAchieveNum)
                {
                    return TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
                }

                if (this.astAchieveFinish.Length < this.iAchieveNum)
                {
                    return TdrError.ErrorType.TDR_ERR_VAR_ARRAY_CONFLICT;
                }

                for (int i = 0; i < this.iAchieveNum; ++i)
                {
                    iRet = this.astAchieveFinish[i].pack(ref destBuf, cutVer);
                    if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
                    {
                        return iRet;
                    }
                }
            }

            if (VERSION_iPveTotalStar <= cutVer)
            {
                iRet = destBuf.writeInt32(this.iPveTotalStar);

                if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
                {
                    return iRet;
                }

            }

            if (VERSION_iFreeMoveMaxLadderLv <= cutVer)
            {
                iRet = destBuf.writeInt32(this.iFreeMoveMaxLadderLv);

                if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
                {
                    return iRet;
                }

            }

            if (VERSION_iLmId <= cutVer)
            {
                iRet = destBuf.writeInt32(this.iLmId);

                if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
                {
                    return iRet;
                }

            }

            if (VERSION_iLmGrade <= cutVer)
            {
                iRet = destBuf.writeInt32(this.iLmGrade);

                if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
                {
                    return iRet;
                }

            }

            if (VERSION_iTitleNum <= cutVer)
            {
                iRet = destBuf.writeInt32(this.iTitleNum);

                if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
                {
                    return iRet;
                }

            }

            // Same pattern as the achievements, with a limit of 100 titles.
            if (VERSION_astTitles <= cutVer)
            {
                if (0 > this.iTitleNum)
                {
                    return TdrError.ErrorType.TDR_ERR_MINUS_REFER_VALUE;
                }

                if (100 < this.iTitleNum)
                {
                    return TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
                }

                if (this.astTitles.Length < this.iTitleNum)
                {
                    return TdrError.ErrorType.TDR_ERR_VAR_ARRAY_CONFLICT;
                }

                for (int i = 0; i < this.iTitleNum; ++i)
                {
                    iRet = this.astTitles[i].pack(ref destBuf, cutVer);
                    if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
                    {
                        return iRet;
                    }
                }
            }

            // Last member on the wire, present only from version 652.
            if (VERSION_stTeamMember <= cutVer)
            {
                iRet = this.stTeamMember.pack(ref destBuf, cutVer);
                if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
                {
                    return iRet;
                }
            }

            return iRet;
        }

        /// <summary>
        /// Same argument checks as pack. usedSize is reported even when unpacking fails, showing
        /// how many bytes were consumed before the error.
        /// </summary>
        public TdrError.ErrorType unpack(ref Byte[] buffer, int size, ref int usedSize, uint cutVer)
        {
            if (null == buffer || 0 == buffer.GetLength(0) || size > buffer.GetLength(0))
            {
                return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
            }

            TdrReadBuf srcBuf = new TdrReadBuf(ref buffer, size);
            TdrError.ErrorType iRet = unpack(ref srcBuf, cutVer);
            usedSize = srcBuf.getUsedSize();
            return iRet;
        }

        /// <summary>
        /// Reads the members in exactly the order pack writes them. Any member gated out by cutVer
        /// is reset instead of read, so values from an earlier unpack into the same object do not
        /// survive.
        /// </summary>
        public TdrError.ErrorType unpack(ref TdrReadBuf srcBuf, uint cutVer)
        {
            TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;

            if (System.UInt32.MinValue == cutVer || CURRVERSION < cutVer)
            {
                cutVer = CURRVERSION;
            }

            if (BASEVERSION > cutVer)
            {
                return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
            }

            iRet = srcBuf.readUInt64(ref this.ullRoleID);

            if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;
            }

            iRet = this.stFriendPlayerInfo.unpack(ref srcBuf, cutVer);
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;
            }

            iRet = this.stFriendRoleInfo.unpack(ref srcBuf, cutVer);
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;
            }

            iRet = srcBuf.readInt32(ref this.iLansquenetNum);

            if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;
            }

            // The count read from the stream is range-checked before it is used to size an array.
            // Values outside 0..3 stop the unpack.
            if (0 > this.iLansquenetNum)
            {
                return TdrError.ErrorType.TDR_ERR_MINUS_REFER_VALUE;
            }

            if (3 < this.iLansquenetNum)
            {
                return TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
            }

            // Discards the previous elements. A count of 2 leaves an array of 2 fresh records,
            // each then filled from the stream.
            this.astFriendLansquenetInfo = new FriendLansquenetInfo[this.iLansquenetNum];
            for (UInt32 i = 0; i < this.iLansquenetNum; i++ )
            {
                this.astFriendLansquenetInfo[i] = new FriendLansquenetInfo();
            }

            for (int i = 0; i < this.iLansquenetNum; ++i)
            {
                iRet = this.astFriendLansquenetInfo[i].unpack(ref srcBuf, cutVer);
                if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
                {
                    return iRet;
                }
            }
            iRet = srcBuf.readInt32(ref this.iVehicleNum);

            if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;
            }

            // Mirrors pack: the vehicle record is read only when the count read is exactly 1, so
            // its fields keep whatever they held before for any other value.
            if (1 == this.iVehicleNum)
            {
                iRet = this.stFriendVehicleInfo.unpack(ref srcBuf, cutVer);
                if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
                {
                    return iRet;
                }
            }

            iRet = srcBuf.readInt32(ref this.iPvePassID);

            if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;
            }

            if (VERSION_iChlgMaxScore <= cutVer)
            {
                iRet = srcBuf.readInt32(ref this.iChlgMaxScore);

                if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
                {
                    return iRet;
                }

            }
            else
            {
                // A stream older than version 155 carries no score, so it reads as 0 rather than a
                // leftover value.
                this.iChlgMaxScore = 0;
            }

            if (VERSION_iChlgMaxNo <= cutVer)
            {
                iRet = srcBuf.readInt32(ref this.iChlgMaxNo);

                if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
                {
                    return iRet;
                }

            }
            else
            {
                this.iChlgMaxNo = 0;
            }

            if (VERSION_iChlgMaxNoSubLv <= cutVer)
            {
                iRet = srcBuf.readInt32(ref this.iChlgMaxNoSubLv);

                if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
                {
                    return iRet;
                }

            }
            else
            {
                this.iChlgMaxNoSubLv = 0;
            }

            if (VERSION_iPvpMaxLadderLv <= cutVer)
            {
                iRet = srcBuf.readInt32(ref this.iPvpMaxLadderLv);

                if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
                {
                    return iRet;
                }

            }
            else
            {
                this.iPvpMaxLadderLv = 0;
            }

            if (VERSION_iPvpMaxMilitaryLv <= cutVer)
            {
                iRet = srcBuf.readInt32(ref this.iPvpMaxMilitaryLv);

                if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
                {
                    return iRet;
                }

            }
            else
            {
                this.iPvpMaxMilitaryLv = 0;
            }

            if (VERSION_stHandbookInfo <= cutVer)
            {
                iRet = this.stHandbookInfo.unpack(ref srcBuf, cutVer);
                if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
                {
                    return iRet;
                }
            }
            else
            {
                // When the stream is too old to carry a handbook, construct() is called on the
                // existing nested record instead of reading it.
                iRet = this.stHandbookInfo.construct();
                if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
                {
                    return iRet;
                }

            }

            if (VERSION_iAchieveNum <= cutVer)
            {
                iRet = srcBuf.readInt32(ref this.iAchieveNum);

                if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
                {
                    return iRet;
                }

            }
            else
            {
                this.iAchieveNum = 0;
            }

            if (VERSION_astAchieveFinish <= cutVer)
            {
                // A count outside 0..300 ends the unpack before any allocation. Otherwise the
                // array is rebuilt to that exact length and each element is read in turn.
                if (0 > this.iAchieveNum)
                {
                    return TdrError.ErrorType.TDR_ERR_MINUS_REFER_VALUE;
                }

                if (300 < this.iAchieveNum)
                {
                    return TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
                }

                this.astAchieveFinish = new AchieveFinish[this.iAchieveNum];
                for (UInt32 i = 0; i < this.iAchieveNum; i++ )
                {
                    this.astAchieveFinish[i] = new AchieveFinish();
                }

                for (int i = 0; i < this.iAchieveNum; ++i)
                {
                    iRet = this.astAchieveFinish[i].unpack(ref srcBuf, cutVer);
                    if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
                    {
                        return iRet;
                    }
                }
            }
            else
            {
                if (0 > this.iAchieveNum)
                {
                    return TdrError.ErrorType.TDR_ERR_MINUS_REFER_VALUE;
                }

                if (300 < this.iAchieveNum)
                {
                    return TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
                }

                for (int i = 0; i < this.iAchieveNum; ++i)
                {
                    iRet = this.astAchieveFinish[i].construct();
                    if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
                    {
                        return iRet;
                    }
                }
            }

            if (VERSION_iPveTotalStar <= cutVer)
            {
                iRet = srcBuf.readInt32(ref this.iPveTotalStar);

                if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
                {
                    return iRet;
                }

            }
            else
            {
                this.iPveTotalStar = 0;
            }

            if (VERSION_iFreeMoveMaxLadderLv <= cutVer)
            {
                iRet = srcBuf.readInt32(ref this.iFreeMoveMaxLadderLv);

                if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
                {
                    return iRet;
                }

            }
            else
            {
                this.iFreeMoveMaxLadderLv = 0;
            }

            if (VERSION_iLmId <= cutVer)
            {
                iRet = srcBuf.readInt32(ref this.iLmId);

                if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
                {
                    return iRet;
                }

            }
            else
            {
                this.iLmId = 0;
            }

            if (VERSION_iLmGrade <= cutVer)
            {
                iRet = srcBuf.readInt32(ref this.iLmGrade);

                if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
                {
                    return iRet;
                }

            }
            else
            {
                this.iLmGrade = 0;
            }

            if (VERSION_iTitleNum <= cutVer)
            {
                iRet = srcBuf.readInt32(ref this.iTitleNum);

                if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
                {
                    return iRet;
                }

            }
            else
            {
                this.iTitleNum = 0;
            }

            // Same pattern for titles, bounded 0..100. On a read error partway through, the array
            // keeps its new length, with the later elements only default-constructed.
            if (VERSION_astTitles <= cutVer)
            {
                if (0 > this.iTitleNum)
                {
                    return TdrError.ErrorType.TDR_ERR_MINUS_REFER_VALUE;
                }

                if (100 < this.iTitleNum)
                {
                    return TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
                }

                this.astTitles = new TitleInfo[this.iTitleNum];
                for (UInt32 i = 0; i < this.iTitleNum; i++ )
                {
                    this.astTitles[i] = new TitleInfo();
                }

                for (int i = 0; i < this.iTitleNum; ++i)
                {
                    iRet = this.astTitles[i].unpack(ref srcBuf, cutVer);
                    if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
                    {
                        return iRet;
                    }
                }
            }
            else
            {
                if (0 > this.iTitleNum)
                {
                    return TdrError.ErrorType.TDR_ERR_MINUS_REFER_VALUE;
                }

                if (100 < this.iTitleNum)
                {
                    return TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
                }

                for (int i = 0; i < this.iTitleNum; ++i)
                {
                    iRet = this.astTitles[i].construct();
                    if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
                    {
                        return iRet;
                    }
                }
            }

            if (VERSION_stTeamMember <= cutVer)
            {
                iRet = this.stTeamMember.unpack(ref srcBuf, cutVer);
                if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
                {
                    return iRet;
                }
            }
            else
            {
                // With cutVer below 652 there is no team member on the wire, so the nested record
                // is reset through construct().
                iRet = this.stTeamMember.construct();
                if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
                {
                    return iRet;
                }

            }

            return iRet;
        }


    }
}
