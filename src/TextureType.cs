/// <summary>
/// Names five texture roles: diffuse, normal, detail, illumination and height maps.
/// </summary>
public enum TextureType
{
    Diffuse,
    NormalMap,
    DetailMap,
    Illumination,
    HeightMap
}
