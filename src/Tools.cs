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


    public void LoadSpriteByUrl(string url,Sprite sprReceive, Image imgReceive = null)
    {
        StartCoroutine(DoLoadSprite(url, sprReceive, imgReceive));
    }

    IEnumerator DoLoadSprite(string url,Sprite sprReceive, Image imgReceive)
    {
        UnityWebRequest uwr = UnityWebRequest.Get(url);
        
        yield return uwr.SendWebRequest();

        // On failure nothing happens and the image keeps its sprite.
        if (uwr.error == null)
        {
            // LoadImage resizes the texture to the downloaded image, so the 500×500 size is only a
            // starting value.
            Texture2D texture = new Texture2D(500, 500);
            texture.LoadImage(uwr.downloadHandler.data);

           
            // A pivot of Vector2.zero is the bottom-left corner.
            sprReceive = Sprite.Create(texture, new Rect(0, 0, texture.width, texture.height), Vector2.zero);

            if (imgReceive!=null)
            {
                imgReceive.sprite = sprReceive;
            }
        }
    }
}
