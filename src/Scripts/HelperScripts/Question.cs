/*
 * Pairs a question's correct answer text with its picture and sound.
 */
using System;
using UnityEngine;

[Serializable]
public class Question
{
    public string correctAnswer;
    public Sprite questionSprite;
    public AudioClip soundClip;
}
