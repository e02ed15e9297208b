/*
 * Shows one in-app entry at a time: SetInApp hides the previous logo, shows logo id and fills the
 * title and description from the arrays at that same index.
 */
using UnityEngine;

public class PopupInAppManager : MonoBehaviour
{
    [SerializeField]
    private TextMesh title = null;
    [SerializeField]
    private TextMesh description = null;
    [SerializeField]
    private string[] descriptionPack;
    [SerializeField]
    private string[] titlePack;
    [SerializeField]
    private string[] blockID;
    [SerializeField]
    private GameObject[] logos;

    /// <summary>
    /// Starts at 0, so the first call hides logo 0.
    /// </summary>
    private int prev;


    public void SetInApp(int id)
    {
        logos[prev].SetActive(false);
        logos[id].SetActive(true);

        description.text = descriptionPack[id];
        title.text = titlePack[id];
        prev = id;
    }
}
