/*
 * Parsed dialogue data: each scene holds an id, a description and ordered speaker entries with
 * their text lines.
 */
using System.Collections.Generic;

public class ScenarioContentInfo {
    public int id;
    public string explain;
    public List<EveryContentInfo> contentList = new List<EveryContentInfo>();
}

public class EveryContentInfo {
    public string name;
    public string headPortrait;
    public string audioClip;
    public List<string> contentTextList = new List<string>();
}
