/*
 * Hides the game object it is attached to by deactivating it.
 */
using UnityEngine;

/// <summary>
/// 爆炸类
/// </summary>
public class Blast : MonoBehaviour
{
    public void hide()
    {
        gameObject.SetActive(false);
    }
}
