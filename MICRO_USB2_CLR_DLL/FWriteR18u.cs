namespace MICRO_USB2_CLR_DLL
{
    /// <summary>
    /// ファームウェアイメージ
    /// Firmware images for the two boot sizes; the images are not part of this source
    /// </summary>
    internal class FWriteR18u
    {
        public byte[] byFWriteR18u = new byte[0];
        public byte[] byFWriteR18u30000 = new byte[0];
    }
}
