/*
 * Picks a random sprite index from a normal tileset and can show the matching destroyed sprite for
 * that same index.
 */
using UnityEngine;
using System;

public class RandomSprite : MonoBehaviour
{
    [SerializeField]
    SpriteRenderer RenderRef;

    Sprite[] Sprites;
    Sprite[] SpritesDestroyed;
    int spriteId = -1;

    public bool OnStart = false;

    void Start()
    {
        if (OnStart)
        {
            SetRandom();
        }
    }

    public void SetTileset(Sprite[] normal, Sprite[] destroyed)
    {
        Sprites = normal;
        SpritesDestroyed = destroyed;
    }

    public void SetDestroyed(bool destroyed = true)
    {
        // Uses the index from the last SetRandom, so the destroyed array must cover it; before any
        // pick the index is -1.
        RenderRef.sprite = destroyed ? SpritesDestroyed[spriteId] : Sprites[spriteId];
    }

    public int SetRandom(System.Random rng)
    {
        spriteId = rng.Next(0, Sprites.Length);
        RenderRef.sprite = Sprites[spriteId];
        return spriteId;
    }

    public void SetRandom()
    {
        spriteId = UnityEngine.Random.Range(0, Sprites.Length);
        RenderRef.sprite = Sprites[spriteId];
    }
}
