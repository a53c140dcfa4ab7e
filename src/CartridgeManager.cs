/*
 * Pools casings: AddCartridge reuses one from the queue that each Cartridge refills when it
 * expires, and builds a new child object only when the queue is empty.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class CartridgeManager : MonoBehaviour
{

    private Sprite cartridgeSprite;
    private Queue<Cartridge> cartridgeQueue = new Queue<Cartridge>();

    // Use this for initialization
    public void Init(Sprite pCartridgeSprite)
    {
        cartridgeSprite = pCartridgeSprite;
    }

    /// <summary>
    /// Init must have run first, since new casings take the stored sprite; each casing lives 3
    /// seconds before returning to the queue.
    /// </summary>
    public void AddCartridge(Vector3 position,Vector2 velocity)
    {
        Cartridge cartridge = null;
        if (cartridgeQueue.Count <= 0)
        {
            var go = new GameObject();
            cartridge = go.AddComponent<Cartridge>();
            cartridge.Init(cartridgeQueue, Cartridge.FallStuffType.Cartridge,
                           cartridgeSprite, 3f, transform);
           cartridge.transform.SetParent(transform);
            
        }
        else
        {
            cartridge = cartridgeQueue.Dequeue();
            
        }
        cartridge.show(position, velocity);
    }
}
