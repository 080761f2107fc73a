namespace FenlaLin
{
  internal partial class EgOOSA_IO
  {
    //-------------------------------------------
    // "123A" gives block 123 and extension "A"; a text without digits leaves the block as it is
    public void SplitBlkExt(string szBlkExt, ref int nBlock, ref string szExt)
    {
      string szText = szBlkExt.Trim();
      int i = 0;
      while (i < szText.Length && char.IsDigit(szText[i]))
        i++;
      // Callers pass 7-character fields, so at most 7 digits reach int.Parse and it cannot
      // overflow.
      if (i > 0)
        nBlock = int.Parse(szText.Substring(0, i));
      szExt = szText.Substring(i).Trim();
    }
  }
}
