/*
 * Sets the attached Image's sprite from one of two textures by current language: "en" uses
 * engImage, while "pl" and any other code use polImage. Localize builds a sprite covering the
 * whole texture with a centered pivot, and the base class runs it again on each language change.
 */
using BrivoVia.Localization;
using UnityEngine;
using UnityEngine.UI;

public class LocalizedImage : LocalizedMonoBehaviour
{
  public Texture2D polImage;
  public Texture2D engImage;

  private Image image;
  private GameObject imageGameObject;
  private Texture2D currentImage;
  [ExecuteInEditMode]
  public void Awake()
  {
    image = GetComponent<Image>();
    GetImage();
    base.Awake();
  }
  protected override void Localize()
  {
    GetImage();
    Destroy(imageGameObject);
    var texture = currentImage;
    image.sprite = Sprite.Create(texture, new Rect(0f, 0f, texture.width, texture.height), new Vector2(0.5f, 0.5f));
    if (Application.isEditor && !Application.isPlaying)
    {
      // Marks layout, vertices and material for rebuild, so the new sprite shows in the editor
      // outside play mode.
      image.SetAllDirty();
    }
  }

  private void GetImage()
  {
    switch (Localization.CurrentLanguage)
    {
      case "pl":
        currentImage = polImage;
        break;
      case "en":
        currentImage = engImage;
        break;
      default:
        currentImage = polImage;
        break;
    }
  }

  public void Reload()
  {
    // Reload may be called before Awake has cached the Image, so it looks the Image up and does
    // nothing if it is absent.
    if (image == null)
    {
      image = GetComponent<Image>();
    }
    if (image != null)
    {
      Localize();
    }
  }
}
