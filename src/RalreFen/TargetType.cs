/*
 * Declares TargetType, whose three members take the default int values 0, 1 and 2.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.Networking;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

namespace RalreFen
{
    public enum TargetType { Top, Round, RescuePets }
}
