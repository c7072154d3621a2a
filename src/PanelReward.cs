/*
 * Serializable group of three reward labels for hearts, crystals and rotations. Each LabelReward
 * shows a signed number, hides itself on zero and can pop with a scale tween.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

[System.Serializable]
public class PanelReward
{
    [SerializeField] private LabelReward labelHeart;
    [SerializeField] private LabelReward labelCrystal;
    [SerializeField] private LabelReward labelRotate;

    /// <summary>
    /// Скрывает отображение UI элементов
    /// </summary>
    public void HideLabel()
    {
        labelHeart.IsActive = false;
        labelCrystal.IsActive = false;
        labelRotate.IsActive = false;
    }

    public void SetHeart(int n, bool anim = false)
    {
        labelHeart.SetNumber(n, anim);
    }

    public void SetCrystal(int n, bool anim = false)
    {
        labelCrystal.SetNumber(n, anim);
    }

    public void SetRotate(int n, bool anim = false)
    {
        labelRotate.SetNumber(n, anim);
    }


    /// <summary>
    /// The struct holds references, so a copy shares the same GameObject and Text, and setting
    /// IsActive through a copy still changes the scene object.
    /// </summary>
    [System.Serializable]
    public struct LabelReward
    {
        public GameObject objectLabel;
        public Text numberLabel;
        
        public bool IsActive
        {
            get
            {
                return objectLabel.activeSelf;
            }
            set
            {
                objectLabel.SetActive(value);                
            }
        }

        /// <summary>
        /// Visibility follows n: a nonzero value shows the label and zero hides it. Positive values
        /// get a plus sign, so 5 shows "+5" and -3 shows "-3". Zero leaves the old text in place
        /// while the label is hidden.
        /// </summary>
        public void SetNumber(int n, bool anim)
        {
            if (IsActive == false && n != 0) 
            {
                IsActive = true;
            }
            else if (n == 0)
            {
                IsActive = false;
            }

            if(anim)
            {
                // A zero-duration tween snaps the scale to a tall 1 x 1.6, then the second tween
                // eases it back to normal over 0.4 seconds.
                objectLabel.transform.DOScale(new Vector3(1f, 1.6f, 1f), 0);
                objectLabel.transform.DOScale(Vector3.one, 0.4f);
            }

            if (n > 0)
            {
                numberLabel.text = "+" + n.ToString();
            }
            else if (n < 0)
            {
                numberLabel.text = n.ToString();
            }
        }
    }
}
