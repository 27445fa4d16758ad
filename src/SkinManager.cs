/*
 * Applies a saved colour skin to a character made of six body parts, each drawn through a 2D
 * Animation SpriteResolver. At Start it reads the skin number from PlayerPrefs and calls one
 * colour method, which relabels all six resolvers through ChangeSkin. The category passed for each
 * part is that part's name, so the sprite library must use those names as categories and the
 * colour names as labels.
 */
using UnityEngine;
using UnityEngine.Experimental.U2D.Animation;

public class SkinManager : MonoBehaviour
{
    [SerializeField] private SpriteResolver Head;
    [SerializeField] private SpriteResolver Body;
    [SerializeField] private SpriteResolver Left_Hand;
    [SerializeField] private SpriteResolver Right_Hand;
    [SerializeField] private SpriteResolver Left_Leg;
    [SerializeField] private SpriteResolver Right_Leg;

    /// <summary>
    /// Index of the chosen skin: 1 to 5 map to blue, green, pink, purple and yellow. 0 keeps the
    /// default art, which is also what a missing Skins key yields.
    /// </summary>
    [SerializeField] private int SkinNo;

    void Start()
    {
        SkinNo = PlayerPrefs.GetInt("Skins");
        SetSkin();
    }

    void Update()
    {

    }

    /// <summary>
    /// Values outside 1 to 5 fall through every branch and leave the resolvers unchanged.
    /// </summary>
    void SetSkin()
    {
        if(SkinNo == 0)
        {
            return;
        }
        else if(SkinNo == 1)
        {
            BlueSkin();
        }
        else if (SkinNo == 2)
        {
            GreenSkin();
        }
        else if (SkinNo == 3)
        {
            PinkSkin();
        }
        else if (SkinNo == 4)
        {
            PurpleSkin();
        }
        else if (SkinNo == 5)
        {
            YellowSkin();
        }
    }

    public void ChangeSkin(SpriteResolver Rosolver, string Category, string Label)
    {
        Rosolver.SetCategoryAndLabel(Category, Label);
        // Pushes the new sprite to the SpriteRenderer right away instead of waiting for the
        // resolver's own update.
        Rosolver.ResolveSpriteToSpriteRenderer();
    }

    /// <summary>
    /// Sets the same label on all six parts, so the whole body changes together; the other colour
    /// methods differ only in the label they pass.
    /// </summary>
    public void BlueSkin()
    {
        ChangeSkin(Head, "Head", "Blue");
        ChangeSkin(Body, "Body", "Blue");
        ChangeSkin(Left_Hand, "Left_Hand", "Blue");
        ChangeSkin(Right_Hand, "Right_Hand", "Blue");
        ChangeSkin(Left_Leg, "Left_Leg", "Blue");     
        ChangeSkin(Right_Leg, "Right_Leg", "Blue");
    }

    public void GreenSkin()
    {
        ChangeSkin(Head, "Head", "Green");
        ChangeSkin(Body, "Body", "Green");
        ChangeSkin(Left_Hand, "Left_Hand", "Green");
        ChangeSkin(Right_Hand, "Right_Hand", "Green");
        ChangeSkin(Left_Leg, "Left_Leg", "Green");
        ChangeSkin(Right_Leg, "Right_Leg", "Green");
    }

    public void PinkSkin()
    {
        ChangeSkin(Head, "Head", "Pink");
        ChangeSkin(Body, "Body", "Pink");
        ChangeSkin(Left_Hand, "Left_Hand", "Pink");
        ChangeSkin(Right_Hand, "Right_Hand", "Pink");
        ChangeSkin(Left_Leg, "Left_Leg", "Pink");
        ChangeSkin(Right_Leg, "Right_Leg", "Pink");
    }

    public void PurpleSkin()
    {
        ChangeSkin(Head, "Head", "Purple");
        ChangeSkin(Body, "Body", "Purple");
        ChangeSkin(Left_Hand, "Left_Hand", "Purple");
        ChangeSkin(Right_Hand, "Right_Hand", "Purple");
        ChangeSkin(Left_Leg, "Left_Leg", "Purple");
        ChangeSkin(Right_Leg, "Right_Leg", "Purple");
    }

    public void YellowSkin()
    {
        // The label is matched exactly against the sprite library, so this string must stay in
        // step with the library's spelling.
        ChangeSkin(Head, "Head", "Yelllow");
        ChangeSkin(Body, "Body", "Yelllow");
        ChangeSkin(Left_Hand, "Left_Hand", "Yelllow");
        ChangeSkin(Right_Hand, "Right_Hand", "Yelllow");
        ChangeSkin(Left_Leg, "Left_Leg", "Yelllow");
        ChangeSkin(Right_Leg, "Right_Leg", "Yelllow");
    }
    
}
