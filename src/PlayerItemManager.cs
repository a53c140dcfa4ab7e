/*
 * Shows one character slot as locked or unlocked by swapping the frame sprite and the check mark.
 * PlayerScrollRectHelper calls Init when building slots and when unlocking one.
 */
using UnityEngine;
using UnityEngine.UI;

public class PlayerItemManager : MonoBehaviour
{
    public Sprite frameSpriteUnlock;//白框
    public Sprite frameSpriteLock;//灰框

    public GameObject checkMark;//对勾

    public Image frameImg;

    //设置解锁状态（白色边框，显示人物+Check图标+选中效果，灰色边框&黑色人物（人物也是灰色））
    public void Init(bool unlock)
    {
        if (unlock)
        {
            frameImg.sprite = frameSpriteUnlock;
            checkMark.SetActive(true);
        }
        else
        {
            frameImg.sprite = frameSpriteLock;
            checkMark.SetActive(false);
        }
    }
}
