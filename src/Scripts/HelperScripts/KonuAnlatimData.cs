/*
 * Holds uniqid, id and title; LessonListing sorts these rows by the number after the first
 * underscore in uniqid.
 */
using System;

[Serializable]
public class KonuAnlatimData
{
    public string uniqid;
    public string id;
    public string title;
}
