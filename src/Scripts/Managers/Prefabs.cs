/*
 * Scene-wide registry of page and button templates and per-level background sprites, reached
 * through the static Instance set in Awake. UnitListing clones lessPagePrefab and the button
 * templates under canvas, and takes a new page's title image from currentBackgroundData.otherBG.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class Prefabs : MonoBehaviour
{
    public static Prefabs Instance;

    public Transform canvas;

    [Header("Pages")]
    public GameObject unitPagePrefab;
    public GameObject lessPagePrefab;
    public GameObject subjectPagePrefab;
    public GameObject subjectPageWithHelpPrefab;
    public GameObject dragGamePagePrefab;
    public GameObject multipleChoiceGamePagePrefab;
    public GameObject congratsPrefab;

    [Header("Buttons")]
    public GameObject unitButtonPrefab;
    public GameObject lessonButtonPrefab;
    public GameObject gameButtonPrefab;

    [Header("Backgrounds")]
    public List<BackgroundData> backgroundDataList;
    public BackgroundData currentBackgroundData;

    private void Awake()
    {
        Instance = this;
    }
}

[Serializable]
public class BackgroundData
{
    public string name;
    public Sprite unitBG;
    public Sprite otherBG;
}
