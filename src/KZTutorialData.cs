/*
 * Holds an ordered list of tutorial entries, each a Target and Text.
 */
using System.Collections.Generic;

public class KZTutorialData
{
    public List<KZTutorialDataItem> textList = new List<KZTutorialDataItem>();
}
