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

public class Cat2 : CatClass
{
    protected override void Start()
    {
        thisIndex = 2;
        // Skill 1 is active for this cat, as in the shop's skill list.
        isSkillActive[0] = false;
        isSkillActive[1] = true;
        isSkillActive[2] = false;
        isSkillActive[3] = false;
        isSkillActive[4] = false;

        base.Start();
    }
}

public class Cat3 : CatClass
{
    protected override void Start()
    {
        thisIndex = 3;
        // Skill 2 is active for this cat, as in the shop's skill list.
        isSkillActive[0] = false;
        isSkillActive[1] = false;
        isSkillActive[2] = true;
        isSkillActive[3] = false;
        isSkillActive[4] = false;

        base.Start();
    }
}

public class Cat4 : CatClass
{
    protected override void Start()
    {
        thisIndex = 4;
        // Skills 0 and 3 are active for this cat, as in the shop's skill list.
        isSkillActive[0] = true;
        isSkillActive[1] = false;
        isSkillActive[2] = false;
        isSkillActive[3] = true;
        isSkillActive[4] = false;

        base.Start();
    }
}

public class Cat5 : CatClass
{
    protected override void Start()
    {
        thisIndex = 5;
        // Skills 0 and 2 are active for this cat, as in the shop's skill list.
        isSkillActive[0] = true;
        isSkillActive[1] = false;
        isSkillActive[2] = true;
        isSkillActive[3] = false;
        isSkillActive[4] = false;

        base.Start();
    }
}

public class Cat6 : CatClass
{
    protected override void Start()
    {
        thisIndex = 6;
        // Skills 1 and 3 are active for this cat, as in the shop's skill list.
        isSkillActive[0] = false;
        isSkillActive[1] = true;
        isSkillActive[2] = false;
        isSkillActive[3] = true;
        isSkillActive[4] = false;

        base.Start();
    }
}

public class Cat7 : CatClass
{
    protected override void Start()
    {
        thisIndex = 7;
        // Skills 2 and 3 are active for this cat, as in the shop's skill list.
        isSkillActive[0] = false;
        isSkillActive[1] = false;
        isSkillActive[2] = true;
        isSkillActive[3] = true;
        isSkillActive[4] = false;

        base.Start();
    }
}

public class Cat8 : CatClass
{
    protected override void Start()
    {
        thisIndex = 8;
        // Skills 2 and 4 are active for this cat, as in the shop's skill list.
        isSkillActive[0] = false;
        isSkillActive[1] = false;
        isSkillActive[2] = true;
        isSkillActive[3] = false;
        isSkillActive[4] = true;

        base.Start();
    }
}

public class Cat9 : CatClass
{
    protected override void Start()
    {
        thisIndex = 9;
        // Skills 0, 1 and 2 are active for this cat, as in the shop's skill list.
        isSkillActive[0] = true;
        isSkillActive[1] = true;
        isSkillActive[2] = true;
        isSkillActive[3] = false;
        isSkillActive[4] = false;

        base.Start();
    }
}
