using UnityEngine;
using UnityEngine.UI;

public class PointUIController : MonoBehaviour
{
    public Animator animator;
    public Text damageText;
    public string text;

    // Start is called before the first frame update
    void Start()
    {
        // Layer 0's current clip sets the lifetime, so the popup is destroyed once its animation
        // has played through.
        AnimatorClipInfo[] clipInfo = animator.GetCurrentAnimatorClipInfo(0);

        // Text must be assigned before Start, e.g. right after Instantiate, or it shows unchanged.
        damageText.text = text;
        Destroy(gameObject, clipInfo[0].clip.length);
    }
}
