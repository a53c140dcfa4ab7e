/*
 * Pooled physics sprite for a spent casing or clip: Init builds its renderer and body once, show
 * launches it in world space, and lifeTime seconds later Remove hides it under its pool parent and
 * re-enqueues it for reuse.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Cartridge : MonoBehaviour {

    public enum FallStuffType
    {
        Cartridge,
        Clip
    }
    private Sprite sprite;
    private float lifeTime;

    private Queue<Cartridge> cartridgeQueue;
    private Transform parent;
    private Rigidbody2D rgd2D;

    /// <summary>
    /// Adds components, so it runs once per object; fType only picks the sorting layer.
    /// </summary>
    public void Init(Queue<Cartridge> queue, FallStuffType fType, Sprite sprt, float time,Transform pParent)
    {
        cartridgeQueue = queue;
        sprite = sprt;
        lifeTime = time;
        parent = pParent;

        SpriteRenderer spriteRenderer = this.gameObject.AddComponent<SpriteRenderer>();
        if (fType == FallStuffType.Cartridge)
            spriteRenderer.sortingLayerName = "gun_catridge";
        else
            spriteRenderer.sortingLayerName = "gun_clip";
        spriteRenderer.sprite = sprite;

        rgd2D = this.gameObject.AddComponent<Rigidbody2D>();
    }

    public void show(Vector3 position,Vector2 velocity)
    {
        transform.SetParent(null);
        transform.position = position;
        transform.localScale = Vector3.one;
        transform.localRotation = Quaternion.identity;

        gameObject.SetActive(true);
        rgd2D.isKinematic = false;
        // Applied at position plus (1,1,0), off-center, so the casing spins as it flies.
        rgd2D.AddForceAtPosition(velocity, transform.position - new Vector3(-1f,-1f,0));
        Invoke("Remove", lifeTime);
    }

    private void Remove()
    {
        // Kinematic keeps the pooled casing still while it is inactive.
        rgd2D.isKinematic = true;
        cartridgeQueue.Enqueue(this);
        transform.SetParent(parent);
        gameObject.SetActive(false);
    }
}
