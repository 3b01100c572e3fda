/*
 * Finds the search screen's pan root, texture view, result group and confirm button by child path
 * in Awake; normalAnim and luoAnim are not looked up here and must be set elsewhere, such as in
 * the Inspector.
 */
using UnityEngine;
using UnityEngine.UI;

public class SearchPanelCom : MonoBehaviour
{
    public Image CameraTextureRootImg;
    public RawImage ShowingTextureRImg;
    public AnimCom normalAnim;
    public AnimCom luoAnim;
    public GameObject resultGo;
    public Button confirmBtn;

    private void Awake() 
    {
        CameraTextureRootImg = transform.Find("Root/CameraTextureRoot").GetComponent<Image>();
        ShowingTextureRImg = transform.Find("Root/CameraTextureRoot/ShowingTexture").GetComponent<RawImage>();
        resultGo = transform.Find("Root/ResultRoot").gameObject;
        confirmBtn = transform.Find("Root/ResultRoot/ConfirmBtn").GetComponent<Button>();
    }
}
