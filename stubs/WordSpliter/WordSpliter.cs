/*
 * Stand-in for the outside Chinese word splitter whose WordSpliter.GetKeywordList the title tools
 * call. The segmentation itself is handed to the jieba.NET package (its dictionary files are
 * copied beside the program). Returns the pieces of the text in order, spaces and punctuation
 * included; the callers trim, drop short pieces and remove repeats.
 */
using System.Collections.Generic;
using System.Linq;
using JiebaNet.Segmenter;

public static class WordSpliter
{
    private static JiebaSegmenter segmenter;

    public static List<string> GetKeywordList(string text)
    {
        if (string.IsNullOrEmpty(text))
        {
            return new List<string>();
        }
        if (segmenter == null)
        {
            segmenter = new JiebaSegmenter();
        }
        return segmenter.Cut(text).ToList();
    }
}
