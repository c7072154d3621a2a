using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The heart count (unlimited when -1) and, while hearts are below RollbackHeart.maxHeart, the time
/// to the next one. Reading that time is what gives hearts back while the game runs.
/// </summary>
public class HeartLabel : MonoBehaviour
{
    [SerializeField] private Text labelNumber;
    [SerializeField] private Text labelTime;

    private bool IsCounting
    {
        get { return StaticUserData.Heart != -1 && StaticUserData.Heart < RollbackHeart.maxHeart; }
    }

    void Update()
    {
        SetNumber(true);
    }

    public void SetNumber(bool anim)
    {
        if (IsCounting)
        {
            int seconds = StaticUserData.KickbackHeart;
            labelTime.text = string.Format("{0}:{1:00}", seconds / 60, seconds % 60);
        }
        labelTime.gameObject.SetActive(IsCounting);

        string number = StaticUserData.Heart == -1 ? "unlimited" : StaticUserData.Heart.ToString();
        if (anim && labelNumber.text != number)
            labelNumber.SetTextAnim(number);
        else
            labelNumber.text = number;
    }
}
