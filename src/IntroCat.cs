using UnityEngine;

/// <summary>
/// The index and skill flags are set before base.Start, so the base setup sees this cat's own
/// values.
/// </summary>
public class Cat0 : CatClass        //차원 고양이
{
    protected override void Start()
    {
        thisIndex = 0;
        // Only skill 0 is active for this cat.
        isSkillActive[0] = true;
        isSkillActive[1] = false;
        isSkillActive[2] = false;
        isSkillActive[3] = false;
        isSkillActive[4] = false;

        base.Start();

    }
}

public class Cat1 : CatClass         //감성 고양이
{
    protected override void Start()
    {
        thisIndex = 1;
        isSkillActive[0] = false;
        isSkillActive[1] = false;
        isSkillActive[2] = false;
        // Only skill 3 is active for this cat.
        isSkillActive[3] = true;
        isSkillActive[4] = false;

        base.Start();
    }
}
