using System.Collections;
using UnityEngine.UI;
using UnityEngine;

public class UtilsUnity {

    public delegate void TaskDelegate(Object o);

    // Αντικαθιστούν με ασφάλεια το gameObject.setParent.
    // Όταν αλλάζει το parent, το αντικείμενο παραμορφώνεται. Αυτό εδώ το αποφεύγει
    // παίρνοντάς τες από το παλιό parent και θέτοντας σε αυτες στο νέο.
    public static void SetParent(GameObject gameObject, GameObject parent) {
        Transform myTransform = gameObject.transform;

        Vector3 localPosition = myTransform.localPosition;
        Quaternion localRotation = myTransform.localRotation;
        Vector3 localScale = myTransform.localScale;

        if (parent != null) {
            myTransform.SetParent(parent.transform);
        }
        else {
            myTransform.parent = null;
        }

        myTransform.localPosition = localPosition;
        myTransform.localRotation = localRotation;
        myTransform.localScale = localScale;
    }

    /*
     * Φορτώνει ασύγχρονα μία εικόνα από τα resources (για να μην είναι modal).
     * Θα πρέπει να καλείται από την κατάλληλη startCoroutine παρακάτω, και να επιστρέφει IEnumerator
     */
    public static IEnumerator AddTextureToImage(GameObject image, string resourcePath) {
        Texture texture = Resources.Load<Texture>(resourcePath);
        // Resources.Load has already finished; yielding a plain object only delays the assignment
        // by one frame.
        yield return texture;
        image.GetComponent<Renderer>().material.mainTexture = texture;
    }

    // Προσθέτει μία Texture2D σαν Sprite σε ένα canvas Image, με pivot το center
    public static IEnumerator AddSpriteToImage(Image image, string resourcePath) {
        Texture2D texture = Resources.Load<Texture2D>(resourcePath);
        yield return texture;
        // A missing resource leaves the current sprite untouched.
        if (texture != null) {
            image.overrideSprite = CreateSpriteFromTexture(texture);
        }
    }

    public static IEnumerator SetSprite(SpriteRenderer spriteRenderer, string resourcePath, Vector2 spriteDimensions) {
        Texture2D texture = Resources.Load<Texture2D>(resourcePath);
        yield return texture;
        if (texture != null) {
            spriteRenderer.sprite = CreateSpriteFromTexture(texture);
            ScaleSpriteRenderer(spriteRenderer, spriteDimensions);
        }
    }

    public static Sprite CreateSpriteFromTexture(Texture2D texture) {
        // Uses the whole texture with a centred pivot and Unity's default of 100 pixels per unit.
        return Sprite.Create(texture, new Rect(0, 0, texture.width, texture.height), new Vector2(0.5f, 0.5f));
    }

    public static void ScaleSpriteRenderer(SpriteRenderer spriteRenderer, Vector2 spriteDimensions) {
        Sprite sprite = spriteRenderer.sprite;
        // This scale makes the sprite span spriteDimensions world units. At 100 pixels per unit, a
        // 200-pixel-wide sprite meant to span 1 unit gets an x scale of 100 * 1 / 200 = 0.5.
        float x = sprite.pixelsPerUnit * spriteDimensions.x / sprite.rect.width;
        float y = sprite.pixelsPerUnit * spriteDimensions.y / sprite.rect.height;
        spriteRenderer.transform.localScale = new Vector3(x, y, 1);   
    }

    // Το assetHandler είναι μέθοδος που δέχεται Object και επιστρέφει void. Καθορίζει τη συμπεριφορά
    // του caller όταν ολοκληρωθεί η λήψη
    public static IEnumerator LoadFromCacheOrDownload(string url, TaskDelegate assetHandler) {
        // Wait until the cache is ready to be used
        while (!Caching.ready) {
            yield return null;
        }
        // Start a download of the given URL
        using WWW www = new WWW(url);

        // Wait for download to complete
        yield return www;

        // Handle errors
        if (!string.IsNullOrEmpty(www.error)) {
            Debug.Log(www.error);
            yield return null;
        }
        else {
            assetHandler(www.texture);
        }
    }

    /*
     * Ανασυντάσσει τις συντεταγμένες texture του κύβου ώστε να ταιριάζουν με το μέγεθός του.
     */
    public static void ReCalcCubeTexture(GameObject cube) {
        Vector3 cubeScale = cube.transform.localScale;
        float x = cubeScale.x;
        float z = cubeScale.z;
        float y = cubeScale.y;

        // Reading mesh gives this object its own copy, so other cubes sharing the asset keep their
        // UVs.
        Mesh mesh = cube.GetComponent<MeshFilter>().mesh;
        Vector2[] uvs = mesh.uv;

        uvs[2] = new Vector2(0, y);
        uvs[3] = new Vector2(x, y);
        uvs[0] = new Vector2(0, 0);
        uvs[1] = new Vector2(x, 0);

        uvs[6] = new Vector2(0, y);
        uvs[7] = new Vector2(x, y);
        uvs[10] = new Vector2(0, 0);
        uvs[11] = new Vector2(x, 0);

        uvs[19] = new Vector2(0, y);
        uvs[17] = new Vector2(z, y);
        uvs[16] = new Vector2(0, 0);
        uvs[18] = new Vector2(z, 0);

        uvs[23] = new Vector2(0, y);
        uvs[21] = new Vector2(z, y);
        uvs[20] = new Vector2(0, 0);
        uvs[22] = new Vector2(z, 0);

        uvs[4] = new Vector2(0, z);
        uvs[5] = new Vector2(x, z);
        uvs[8] = new Vector2(0, 0);
        uvs[9] = new Vector2(x, 0);

        uvs[15] = new Vector2(0, z);
        uvs[13] = new Vector2(x, z);
        uvs[12] = new Vector2(0, 0);
        uvs[14] = new Vector2(x, 0);

        mesh.uv = uvs;

        mesh.name = "Cube Instance";
    }

}
