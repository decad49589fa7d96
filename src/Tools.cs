/*
 * Downloads an image over HTTP with UnityWebRequest in a coroutine and hands it out as a sprite;
 * the static instance set in Awake gives other code access.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Networking;
using UnityEngine.UI;

public class Tools : MonoBehaviour
{
    public static Tools instance;

    void Awake()
    {
        instance = this;
    }


    /// <summary>
    /// The downloaded sprite goes to sprReceive and to imgReceive, each when given.
    /// </summary>
    public void LoadSpriteByUrl(string url,System.Action<Sprite> sprReceive, Image imgReceive = null)
    {
        StartCoroutine(DoLoadSprite(url, sprReceive, imgReceive));
    }

    IEnumerator DoLoadSprite(string url,System.Action<Sprite> sprReceive, Image imgReceive)
    {
        UnityWebRequest uwr = UnityWebRequest.Get(url);
        
        yield return uwr.SendWebRequest();

        // When the request fails, no callback runs and the image is left unchanged.
        if (uwr.error == null)
        {
            Texture2D texture = new Texture2D(500, 500);
            // LoadImage resizes the texture to the decoded image, so the 500×500 size matters only
            // until then; the sprite covers the whole texture, with its pivot at the bottom-left
            // corner.
            texture.LoadImage(uwr.downloadHandler.data);

           
            Sprite sprite = Sprite.Create(texture, new Rect(0, 0, texture.width, texture.height), Vector2.zero);
            if (sprReceive != null)
            {
                sprReceive(sprite);
            }

            if (imgReceive!=null)
            {
                imgReceive.sprite = sprite;
            }
        }
        uwr.Dispose();
    }
}
