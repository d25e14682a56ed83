/*
 * Resource ids 1 to 4 for money, diamond, power and point.
 */
namespace protocol
{
    public enum ActResID
    {
        AR_IDIP_RES_MONEY = 1,
        AR_IDIP_RES_DIAMOND = 2,
        AR_IDIP_RES_POWER = 3,
        AR_IDIP_RES_POINT = 4,
    }
}
