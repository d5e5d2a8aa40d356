using System;
using System.Collections;

/// <summary>
/// The level-20 step that teaches Blizzard.
/// </summary>
public class TutCastBlizzard : TutorialEntry
{
    public override IEnumerator WaitForShow()
    {
        throw new NotImplementedException();
    }

    protected override void Prepare(TutorialContext context)
    {
        throw new NotImplementedException();
    }

    protected override void Cleanup(TutorialContext context)
    {
        throw new NotImplementedException();
    }

    protected override void Tick(TutorialContext context)
    {
        throw new NotImplementedException();
    }
}
