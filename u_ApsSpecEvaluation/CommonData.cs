/*
 * Holds program-wide settings as public fields, with defaults set by the constructor: a comma as
 * the delimiter, power save disabled while running, and wavelength data not saved to file.
 */
using System;

namespace u_ApsSpecEvaluation
{
    public class CommonData
    {
        //区切りコード
        public String m_strDelimiter;

        //PC動作中のPower Save禁止有無
        public Boolean m_bDisablePowerSave;

        //波長データをファイルに記録するか
        public Boolean m_bSaveWaveLength;

        public CommonData()
        {
            //区切りコードは、CSV（カンマ）
            m_strDelimiter = ",";

            //PC動作中のPower Save禁止有無
            m_bDisablePowerSave = true;

            //波長データをファイルに記録するか
            m_bSaveWaveLength = false;

        }
    }
}
