/// <summary>
/// Which renderer a 2DxFX effect swaps its material on.
/// </summary>
public enum _2dxFX_RenderType
{
    SpriteRenderer,
    UGUI_Image
}
