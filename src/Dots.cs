using System;
using UnityEngine;

namespace WelnoRio
{
    /// <summary>
    /// The level map's dots, one LevelButton a level.
    /// </summary>
    public class Dots : MonoBehaviour
    {
        public LevelButton GetDot(int level)
        {
            throw new NotImplementedException();
        }

        public Vector3 GetDotPosPx(int level)
        {
            throw new NotImplementedException();
        }

        public Vector3 GetDotUnlockedPx()
        {
            throw new NotImplementedException();
        }

        public void RefreshStars()
        {
            throw new NotImplementedException();
        }

        public void RefreshGlow()
        {
            throw new NotImplementedException();
        }
    }
}
