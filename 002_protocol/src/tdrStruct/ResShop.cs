/*
 * Defines a shop entry made of scalar, byte and string fields and ten embedded item records. Both
 * types can be filled from a byte array through the four-argument load, which validates the input,
 * wraps it in a TdrReadBuf and calls the TdrReadBuf load. ResShopCfg's load reads its fields in
 * declaration order using one-byte reads for sbyte fields and four-byte reads for int fields. It
 * then calls ResShopCfgItem's TdrReadBuf load ten times on the same buffer and finishes with the
 * VIP and skill fields. Every read stops the load at its first error.
 */
using System;
namespace tdrStruct {
    /// <summary>
    /// Three ints read in order; ten of these sit inline in each ResShopCfg.
    /// </summary>
    public class ResShopCfgItem : tsf4g_csharp_interface {
        public int iResID; //礼包ID
        public int iNum; //礼包内数量
        public int iRevID; //版本号
        public ResShopCfgItem() {
        }
        public static readonly System.UInt32 BASEVERSION = 1;
        public static readonly System.UInt32 CURRVERSION = 1;
        public tsf4g_tdr_csharp.TdrError.ErrorType construct() {
            tsf4g_tdr_csharp.TdrError.ErrorType iRet = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;
            return iRet;
        }
        /// <summary>
        /// Returns TDR_ERR_INVALID_BUFFER_PARAMETER for a null or empty array, or a size larger
        /// than the array. On any other path usedSize is set after the inner load.
        /// </summary>
        public tsf4g_tdr_csharp.TdrError.ErrorType load(ref byte[] buffer, int size, ref int usedSize, System.UInt32 cutVer) {
            if ((null == buffer) || (0 == buffer.GetLength(0)) || (size > buffer.GetLength(0))) {
                return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
            }
            tsf4g_tdr_csharp.TdrReadBuf srcBuf = new tsf4g_tdr_csharp.TdrReadBuf(ref buffer, size);
            tsf4g_tdr_csharp.TdrError.ErrorType iRet = load(ref srcBuf,cutVer);
            usedSize = srcBuf.getUsedSize();
            return iRet;
        }
        public tsf4g_tdr_csharp.TdrError.ErrorType load(ref tsf4g_tdr_csharp.TdrReadBuf srcBuf, System.UInt32 cutVer) {
            srcBuf.disableEndian();
            tsf4g_tdr_csharp.TdrError.ErrorType iRet = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;
            // A cutVer of 0 or one above CURRVERSION is replaced by CURRVERSION; with both
            // constants at 1 the result is always 1.
            if ((cutVer == 0) || (CURRVERSION < cutVer)) {
                cutVer = CURRVERSION;
            }
            if (BASEVERSION > cutVer) {
                return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
            }
            iRet =  srcBuf.readInt32(ref iResID);
            if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet) {
                return iRet;
            }
            iRet =  srcBuf.readInt32(ref iNum);
            if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet) {
                return iRet;
            }
            iRet =  srcBuf.readInt32(ref iRevID);
            if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet) {
                return iRet;
            }
            return iRet;
        }
    }
    /// <summary>
    /// Load does not branch on any field value: the price, lottery and VIP fields are all read for
    /// every entry, whatever the type bytes say.
    /// </summary>
    public class ResShopCfg : tsf4g_csharp_interface {
        public int iID; //商品ID
        public sbyte chStoreType; //商场 0:内部商城 1第三方
        public sbyte chShopType; //内部商城类型，选择物品类型 0:普通物品 1:装备 2:礼包物品 3:抽卡物 4:体力药水 5:物品包裹类型
        public sbyte chSubType; //子类型，目前适用与礼包，并且限定为包含特定的物品类型
        public sbyte chGiftPackageType; //@PER="RESERVED" 适用于iShopType=GIFT 礼包物品类型。0（0001）-推送礼包，会在商城播放是动满指定格子数量1（1111）-研钵特价礼包，会在研钵开启时自动弹出2（0010）-游客礼包，会在游戏游戏时弹出3（0011）-等级礼包，满足等级后，自动弹出4（0100）-vip礼包，满足vip后，自动弹出5（0101）-限时礼包，特定时间可按对应价格购买6（0110）-新手礼包，在特定位置购买判断以上数值，是对应数值的随机添加到1级礼包，未配置此列的，默认对应0礼包删除礼包项-iSubType Price 中的为sPrice
        public string szName; //商品名字
        public string szDesc; //商品描述
        public string szIcon; //商品图片
        public sbyte chLable; //类型 0 :新品 1:热卖限购 2:特价限购 3:未选择
        public int iFightPrepareOrder; //战前准备物品标签（从1开始）0代表不是战前准备物品
        public int iOrder; //排序方向从小到大 -1代表不排序
        public int iScale; //比例
        public sbyte chPriceType; //钻石类型 0:货币 1:物品
        public int iPrice; //价格（当价格类型为货币）
        public int iPriceItemResID; //钻石物品
        public int iPriceItemNum; //钻石物品数量
        public int iLotteryID; //抽卡物品
        public int iItemCount; //可购物品个数
        public ResShopCfgItem[] astItems;
        public sbyte chIsVIP; //是否为VIP礼包
        public sbyte chVIPLevelMin; //VIP最低等级
        public sbyte chVIPLevelMax; //VIP最高等级
        public int iIsUseForSkill; //贩卖界面是否被技能系统使用，1代表使用
        /// <summary>
        /// Creates all ten item slots, because load calls load on each one without allocating.
        /// </summary>
        public ResShopCfg() {
            astItems = new ResShopCfgItem[10];
            for (int i_astItems = 0;i_astItems < 10;++i_astItems) {
                astItems[i_astItems] = new ResShopCfgItem();
            }
        }
        public static readonly System.UInt32 BASEVERSION = 1;
        public static readonly System.UInt32 CURRVERSION = 1;
        /// <summary>
        /// Load passes 64, 512 and 512 as literals at the three string reads and never reads these
        /// constants, so any change must be made in both places.
        /// </summary>
        public static readonly System.UInt32 LENGTH_szName = 64;
        public static readonly System.UInt32 LENGTH_szDesc = 512;
        public static readonly System.UInt32 LENGTH_szIcon = 512;
        public tsf4g_tdr_csharp.TdrError.ErrorType construct() {
            tsf4g_tdr_csharp.TdrError.ErrorType iRet = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;
            return iRet;
        }
        /// <summary>
        /// The same argument checks apply as for the item type. usedSize is set from the read
        /// buffer even when the inner load returns an error.
        /// </summary>
        public tsf4g_tdr_csharp.TdrError.ErrorType load(ref byte[] buffer, int size, ref int usedSize, System.UInt32 cutVer) {
            if ((null == buffer) || (0 == buffer.GetLength(0)) || (size > buffer.GetLength(0))) {
                return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
            }
            tsf4g_tdr_csharp.TdrReadBuf srcBuf = new tsf4g_tdr_csharp.TdrReadBuf(ref buffer, size);
            tsf4g_tdr_csharp.TdrError.ErrorType iRet = load(ref srcBuf,cutVer);
            usedSize = srcBuf.getUsedSize();
            return iRet;
        }
        public tsf4g_tdr_csharp.TdrError.ErrorType load(ref tsf4g_tdr_csharp.TdrReadBuf srcBuf, System.UInt32 cutVer) {
            srcBuf.disableEndian();
            tsf4g_tdr_csharp.TdrError.ErrorType iRet = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;
            // The clamped version is passed to every nested item load.
            if ((cutVer == 0) || (CURRVERSION < cutVer)) {
                cutVer = CURRVERSION;
            }
            if (BASEVERSION > cutVer) {
                return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
            }
            iRet =  srcBuf.readInt32(ref iID);
            if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet) {
                return iRet;
            }
            // The sbyte fields are read with readInt8 and the int fields with readInt32, so each
            // read's width follows the field's declared type; changing a field's type changes the
            // byte layout.
            iRet =  srcBuf.readInt8(ref chStoreType);
            if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet) {
                return iRet;
            }
            iRet =  srcBuf.readInt8(ref chShopType);
            if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet) {
                return iRet;
            }
            iRet =  srcBuf.readInt8(ref chSubType);
            if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet) {
                return iRet;
            }
            iRet =  srcBuf.readInt8(ref chGiftPackageType);
            if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet) {
                return iRet;
            }
            // The literal lengths here must match the LENGTH_ constants declared above.
            int szName_len = 64;
            iRet =  srcBuf.readFKString(ref szName,szName_len);
            if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet) {
                return iRet;
            }
            int szDesc_len = 512;
            iRet =  srcBuf.readFKString(ref szDesc,szDesc_len);
            if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet) {
                return iRet;
            }
            int szIcon_len = 512;
            iRet =  srcBuf.readFKString(ref szIcon,szIcon_len);
            if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet) {
                return iRet;
            }
            iRet =  srcBuf.readInt8(ref chLable);
            if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet) {
                return iRet;
            }
            iRet =  srcBuf.readInt32(ref iFightPrepareOrder);
            if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet) {
                return iRet;
            }
            iRet =  srcBuf.readInt32(ref iOrder);
            if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet) {
                return iRet;
            }
            iRet =  srcBuf.readInt32(ref iScale);
            if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet) {
                return iRet;
            }
            // chPriceType is stored as read. iPrice and the two price-item fields after it are
            // read regardless of its value.
            iRet =  srcBuf.readInt8(ref chPriceType);
            if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet) {
                return iRet;
            }
            iRet =  srcBuf.readInt32(ref iPrice);
            if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet) {
                return iRet;
            }
            iRet =  srcBuf.readInt32(ref iPriceItemResID);
            if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet) {
                return iRet;
            }
            iRet =  srcBuf.readInt32(ref iPriceItemNum);
            if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet) {
                return iRet;
            }
            iRet =  srcBuf.readInt32(ref iLotteryID);
            if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet) {
                return iRet;
            }
            // iItemCount is stored as read and does not bound the loop; all ten items are read
            // every time.
            iRet =  srcBuf.readInt32(ref iItemCount);
            if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet) {
                return iRet;
            }
            // A caller-assigned item array shorter than ten is replaced with ten new records. A
            // longer one is kept, and only its first ten slots are loaded.
            if (astItems.Length < 10) {
                astItems = new ResShopCfgItem[10];
                for (int i_astItems = 0;i_astItems < 10;++i_astItems) {
                    astItems[i_astItems] = new ResShopCfgItem();
                }
            }
            // Each item read advances the shared srcBuf by that item's three ints, so the VIP
            // fields that follow come after all ten items.
            for (int i_astItems = 0;i_astItems < 10;++i_astItems) {
                iRet = astItems[i_astItems].load(ref srcBuf, cutVer);
                if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet) {
                    return iRet;
                }
            }
            // The three VIP bytes are read in this order and stored as read, with no check between
            // the minimum and maximum levels.
            iRet =  srcBuf.readInt8(ref chIsVIP);
            if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet) {
                return iRet;
            }
            iRet =  srcBuf.readInt8(ref chVIPLevelMin);
            if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet) {
                return iRet;
            }
            iRet =  srcBuf.readInt8(ref chVIPLevelMax);
            if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet) {
                return iRet;
            }
            // The last field of the record. An error here still leaves every earlier field already
            // filled with new data.
            iRet =  srcBuf.readInt32(ref iIsUseForSkill);
            if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet) {
                return iRet;
            }
            return iRet;
        }
    }
} // end module tdrStruct
