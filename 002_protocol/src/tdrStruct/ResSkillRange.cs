/*
 * Decodes a skill's range settings from a TdrReadBuf: an Int32 id, a name read with fixed length
 * 64, and three groups of five values for the plain, PVP and FreeMovePVP cases. Each group is read
 * in the same order, a Single max radius, two Int32 values and two Singles, so the three groups
 * share one layout. The byte-array load validates and wraps a raw array, delegates to the
 * buffer-based load, and reports the used size.
 */
using System;
using tsf4g_tdr_csharp;

namespace tdrStruct
{
public class ResSkillRange : tsf4g_csharp_interface
{
    public ResSkillRange ()
    {
    }
    public static readonly UInt32 BASEVERSION = 1;
    public static readonly UInt32 CURRVERSION = 1;
    /// <summary>
    /// Matches the literal 64 that load passes when reading szSkillName; load does not read this
    /// constant.
    /// </summary>
    public static readonly UInt32 LENGTH_szSkillName = 64;

    public TdrError.ErrorType construct()
    {
        TdrError.ErrorType terr = TdrError.ErrorType.TDR_NO_ERROR;

        return terr;
    }

    public TdrError.ErrorType load(ref byte[] buffer, int size, ref int usedSize, UInt32 cutVer)
    {
        if (buffer == null || buffer.GetLength(0) == 0 || size > buffer.GetLength(0))
        {
            return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
        }

        TdrReadBuf srcBuf = new TdrReadBuf(ref buffer, size);
        TdrError.ErrorType terr = load(ref srcBuf, cutVer);
        usedSize = srcBuf.getUsedSize();
        return terr;
    }

    public TdrError.ErrorType load(ref TdrReadBuf srcBuf, UInt32 cutVer)
    {
        // disableEndian is called on the reader before the id is read, so the setting covers every
        // value below.
        srcBuf.disableEndian();
        TdrError.ErrorType terr = TdrError.ErrorType.TDR_NO_ERROR;
        // For cutVer 0 or anything above 1 the value becomes CURRVERSION, which is 1.
        if (cutVer == 0 || CURRVERSION < cutVer)
        {
            cutVer = CURRVERSION;
        }

        if(BASEVERSION > cutVer)
        {
            return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
        }

        terr = srcBuf.readInt32(ref iSkillId);
        if (terr != TdrError.ErrorType.TDR_NO_ERROR)
            return terr;


        // The length 64 is hard-coded here rather than taken from LENGTH_szSkillName; changing one
        // needs the same change to the other.
        Int32 iLenszSkillName = 64;
        terr = srcBuf.readFKString(ref szSkillName, iLenszSkillName);
        if (terr != TdrError.ErrorType.TDR_NO_ERROR)
            return terr;

        // First group, with no PVP prefix: max radius, attenuation flag, attenuation type,
        // attenuation radius, max attenuation.
        terr = srcBuf.readFloat(ref fMaxRadius);
        if (terr != TdrError.ErrorType.TDR_NO_ERROR)
            return terr;

        terr = srcBuf.readInt32(ref iIsAttenuation);
        if (terr != TdrError.ErrorType.TDR_NO_ERROR)
            return terr;

        terr = srcBuf.readInt32(ref iAttenuationType);
        if (terr != TdrError.ErrorType.TDR_NO_ERROR)
            return terr;

        terr = srcBuf.readFloat(ref fAttenuationRadius);
        if (terr != TdrError.ErrorType.TDR_NO_ERROR)
            return terr;

        terr = srcBuf.readFloat(ref fMaxAttenuation);
        if (terr != TdrError.ErrorType.TDR_NO_ERROR)
            return terr;

        // Second group repeats the five-value layout with the PVP prefix.
        terr = srcBuf.readFloat(ref fPVPMaxRadius);
        if (terr != TdrError.ErrorType.TDR_NO_ERROR)
            return terr;

        terr = srcBuf.readInt32(ref iPVPIsAttenuation);
        if (terr != TdrError.ErrorType.TDR_NO_ERROR)
            return terr;

        terr = srcBuf.readInt32(ref iPVPAttenuationType);
        if (terr != TdrError.ErrorType.TDR_NO_ERROR)
            return terr;

        terr = srcBuf.readFloat(ref fPVPAttenuationRadius);
        if (terr != TdrError.ErrorType.TDR_NO_ERROR)
            return terr;

        terr = srcBuf.readFloat(ref fPVPMaxAttenuation);
        if (terr != TdrError.ErrorType.TDR_NO_ERROR)
            return terr;

        // Third group, prefixed FreeMovePVP, uses the same layout again; these five reads end the
        // record.
        terr = srcBuf.readFloat(ref fFreeMovePVPMaxRadius);
        if (terr != TdrError.ErrorType.TDR_NO_ERROR)
            return terr;

        terr = srcBuf.readInt32(ref iFreeMovePVPIsAttenuation);
        if (terr != TdrError.ErrorType.TDR_NO_ERROR)
            return terr;

        terr = srcBuf.readInt32(ref iFreeMovePVPAttenuationType);
        if (terr != TdrError.ErrorType.TDR_NO_ERROR)
            return terr;

        terr = srcBuf.readFloat(ref fFreeMovePVPAttenuationRadius);
        if (terr != TdrError.ErrorType.TDR_NO_ERROR)
            return terr;

        terr = srcBuf.readFloat(ref fFreeMovePVPMaxAttenuation);
        if (terr != TdrError.ErrorType.TDR_NO_ERROR)
            return terr;

        // Returned only after all 17 reads succeed.
        return terr;
    }

    /*
     * members
     */
    public Int32 /*技能id*/	iSkillId;	/* 14 */
	public String /*技能名称*/	szSkillName;	/* 4 */
	public Single /*技能最大半径, unit: m*/	fMaxRadius;	/* 11 */
	public Int32 /* 是否有衰减系数 */	iIsAttenuation;	/* 14 */
	/// <summary>
	/// load copies iAttenuationType as a raw Int32, negative values included; it does not check the
	/// value against any list.
	/// </summary>
	public Int32 /* 0:表示没有衰减时，1： 线性方程， 2:正态分布，衰减系数， -1, 线性，-2 正态 */	iAttenuationType;	/* 14 */
	public Single /* 衰减起始半径，unit: m*/	fAttenuationRadius;	/* 11 */
	public Single /* 衰减最大值*/	fMaxAttenuation;	/* 11 */
	public Single /*pvp情况下的最大半径*/	fPVPMaxRadius;	/* 11 */
	public Int32 /* pvp情况下是否有衰减系数*/	iPVPIsAttenuation;	/* 14 */
	public Int32 /* pvp情况下的衰减类型*/	iPVPAttenuationType;	/* 14 */
	public Single /* pvp情况下衰减开始半径*/	fPVPAttenuationRadius;	/* 11 */
	public Single /* pvp情况下衰减最大值*/	fPVPMaxAttenuation;	/* 11 */
	/// <summary>
	/// The FreeMovePVP members mirror the PVP members one for one, and load reads them last.
	/// </summary>
	public Single /* pvp情况下的最大半径*/	fFreeMovePVPMaxRadius;	/* 11 */
	public Int32 /* pvp情况下是否有衰减系数*/	iFreeMovePVPIsAttenuation;	/* 14 */
	public Int32 /* pvp情况下的衰减类型*/	iFreeMovePVPAttenuationType;	/* 14 */
	public Single /* pvp情况下衰减开始半径(设计衰减方程起始半径)*/	fFreeMovePVPAttenuationRadius;	/* 11 */
	public Single /* pvp情况下衰减最大值*/	fFreeMovePVPMaxAttenuation;	/* 11 */


    }	/* ResSkillRange */
}
