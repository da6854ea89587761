/*
 * Empty MonoBehaviour with no members, so it adds no behaviour.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using TMPro;

public class DegreeEnum : MonoBehaviour
{
   
}
