/*
 * Lazily created single instance holding one shared UI-click flag.
 */
namespace ObleRo
{
    public class GlobalPara
    {
        private static GlobalPara m_pInstance = null;

        public static GlobalPara Instance
        {
            get
            {
                if( m_pInstance == null )
                {
                    m_pInstance = new GlobalPara();
                }

                return m_pInstance;
            }
        }

        /// <summary>
        /// Shared flag that any code reaching Instance can read or set.
        /// </summary>
        public bool       m_bUIClicked;
    }
}
