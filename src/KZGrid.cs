/*
 * Base for the lobby list grids, which clear old rows, add new ones and lay them out a frame
 * later.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// 로비 목록(상점, 인벤토리, 퀘스트, 업적)의 공통 부분
/// </summary>
public class KZGrid : MonoBehaviour {

    /// <summary>
    /// Unity also calls this when the grid is disabled, so rows are removed then too.
    /// </summary>
    protected void OnDisable()
    {
        foreach (Transform child in transform)
        {
            Destroy(child.gameObject);
        }
    }

    protected IEnumerator RePosition()
    {
        // Destroy takes effect at the end of the frame, so waiting one frame keeps removed rows
        // out of Reposition.
        yield return null;

        GetComponent<UIGrid>().Reposition();
    }

    /// <summary>
    /// Searches depth-first, inactive children included, and returns the first name match or null.
    /// </summary>
    protected Transform GetChildObj(Transform source, string strName)
    {
        foreach (Transform child in source.GetComponentsInChildren<Transform>(true))
        {
            if (child.name == strName)
                return child;
        }
        return null;
    }
}
