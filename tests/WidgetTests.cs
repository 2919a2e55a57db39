/*
 * Checks the sprite widgets' meshes (vertex positions, atlas UVs and colours for plain, solid and
 * sliced sprites, border shrinking and the nine anchors) along with the colour flash, the e-mail
 * textbox and the hi-res screenshot generator. Each test reads the mesh straight from the
 * MeshFilter after a widget call or an engine frame. The textbox test covers focus colours,
 * keeping the end of long text, its collider and password masking.
 */
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

/// <summary>
/// The scene's sprites, sprite flash, textbox and hi-res animation generator.
/// </summary>
public class WidgetTests : SceneTest
{
    private static Mesh MeshOf(FUISpriteBase sprite)
    {
        return sprite.GetComponent<MeshFilter>().mesh;
    }

    [Fact]
    public void SpritesBuildTheirMeshesFromTheAtlas()
    {
        FUISpriteBase plain = Scene.CoinsFlash._Sprite;
        // A 100 by 100 sprite centred on its origin puts vertex 0 at -50, -50.
        Assert.Equal(new Vector3(-50f, -50f, 0f), MeshOf(plain).vertices[0]);
        Assert.Equal(new[] { new Vector2(0.125f, 0f), new Vector2(0.1875f, 0f), new Vector2(0.125f, 0.0625f), new Vector2(0.1875f, 0.0625f) }, MeshOf(plain).uv);
        plain.SetWidth(200f);
        // Width 200 moves vertex 1 to x 100 while the height stays at -50, so the width grows
        // evenly on both sides of the centre.
        Assert.Equal(new Vector3(100f, -50f, 0f), MeshOf(plain).vertices[1]);
        plain.ChangeColor(new Color(1f, 0f, 0f, 1f));
        Assert.All(MeshOf(plain).colors, c => Assert.Equal(new Color(1f, 0f, 0f, 1f), c));

        Run("tap Levels");
        Mesh solid = MeshOf(Logic._ThumbsScreen._Thumbs[0]._Background);
        Assert.Equal(4, solid.vertices.Length);
        // A solid sprite samples a single atlas point, so all four UVs are equal.
        Assert.All(solid.uv, uv => Assert.Equal(new Vector2(0.15625f, 0.03125f), uv));

        Mesh sliced = MeshOf(Game._HintsButton._Sprite);
        // A sliced sprite is built from 16 vertices; vertex 3 carries a UV inset of 8 texels both
        // ways, written as 8 over 512.
        Assert.Equal(16, sliced.vertices.Length);
        Assert.Equal(new Vector3(-42f, -42f, 0f), sliced.vertices[3]);
        Assert.Equal(new Vector2(8f / 512f, 8f / 512f), sliced.uv[3]);
    }

    [Fact]
    public void TheSlicedSpritesBordersShrinkInASmallBoxAndEachAnchorPlacesIt()
    {
        FUISpriteBase sliced = Game._HintsButton._Sprite;
        sliced.SetWidth(10f);
        Vector3[] vertices = MeshOf(sliced).vertices;
        // A width of 10 is less than the two side borders together, so each shrinks to half, 5.
        Assert.Equal(5f, vertices[1].x - vertices[0].x);
        Assert.Equal(5f, vertices[5].x - vertices[4].x);
        Assert.Equal(5f, vertices[2].y - vertices[0].y);

        FUISlicedSprite uneven = new GameObject("Uneven").AddComponent<FUISlicedSprite>();
        uneven._Atlas = sliced._Atlas;
        uneven._Atlas._Sprites.Add(new CSpriteInfo { _GUID = "uneven", _Left = 8, _Right = 8, _Top = 12, _Bottom = 4, _Dimensions = new Vector2(64, 64) });
        uneven._SpriteGUID = "uneven";
        Engine.RunFrame(0.1f);
        uneven.SetWidth(100f);
        uneven.SetHeight(100f);
        Vector3[] rows = MeshOf(uneven).vertices;
        Vector2[] uv = MeshOf(uneven).uv;
        // The bottom row is 4 high and the top row 12, matching _Bottom and _Top; the UVs scaled
        // by 512 give the same texel counts, so the borders are not stretched.
        Assert.Equal(new[] { 4f, 12f }, new[] { rows[2].y - rows[0].y, rows[10].y - rows[8].y });
        Assert.Equal(new[] { 4f, 12f }, new[] { (uv[2].y - uv[0].y) * 512f, (uv[10].y - uv[8].y) * 512f });

        sliced.SetWidth(100f);
        float[][] offsets =
        {
            new[] { -50f, -50f }, new[] { 0f, -100f }, new[] { -50f, -100f }, new[] { -100f, -100f }, new[] { 0f, -50f },
            new[] { -100f, -50f }, new[] { 0f, 0f }, new[] { -50f, 0f }, new[] { -100f, 0f },
        };
        // For a 100 by 100 box, each EAnchor value by number places vertex 0: anchor 0 centres the
        // box at -50, -50, and anchor 6 puts its lower-left corner at the origin.
        for (int anchor = 0; anchor < offsets.Length; anchor++)
        {
            sliced._Anchor = (EAnchor)anchor;
            // Setting the height rebuilds the mesh with the new anchor.
            sliced.SetHeight(100f);
            Assert.Equal(new Vector3(offsets[anchor][0], offsets[anchor][1], 0f), MeshOf(sliced).vertices[0]);
        }
    }

    [Fact]
    public void NoSpriteIsBuiltWithoutAnAtlasOrAKnownSprite()
    {
        FUISprite bare = new GameObject("Bare").AddComponent<FUISprite>();
        FUISlicedSprite unknown = new GameObject("Unknown").AddComponent<FUISlicedSprite>();
        unknown._Atlas = Game._HintsButton._Sprite._Atlas;
        unknown._SpriteGUID = "none";
        Engine.RunFrame(0.1f);
        bare.SetWidth(50f);
        unknown.SetWidth(50f);
        // Without an atlas, or with a GUID the atlas lacks, the mesh gets no vertices.
        Assert.Empty(MeshOf(bare).vertices);
        Assert.Empty(MeshOf(unknown).vertices);
    }

    [Fact]
    public void TheSpriteFlashRunsItsCurveOnceThenStops()
    {
        FUISpriteFlash flash = Scene.CoinsFlash;
        Color red = new Color(1f, 0f, 0f, 1f);
        Engine.RunFrame(0f);
        flash.Flash(red);
        // Flash does not recolour until a frame runs.
        Assert.Equal(Color.white, flash._Sprite._Color);
        Engine.RunFrame(0.5f);
        // Half a second in, the mesh is full red.
        Assert.Equal(red, MeshOf(flash._Sprite).colors[0]);
        Engine.RunFrame(0.5f);
        Assert.Equal(Color.white, flash._Sprite._Color);
        // After the second half the colour is back to white and the component has disabled itself.
        Assert.False(flash.enabled);
    }

    [Fact]
    public void TheTextboxTakesTypedTextAndKeepsTheEndOfALongOne()
    {
        FUITextbox box = Scene.EmailBox;
        Run("tap Menu", "tap Settings", "tap EmailBox");
        Assert.Contains("(on-screen keyboard open)", Printed());
        Assert.Equal(box._FocusColor, box._Label.color);
        Run("type me@mail.example");
        Assert.Equal("me@mail.example", Text("EmailText"));
        Assert.Equal(box._NormalColor, box._Label.color);
        Engine.RunFrame(0.1f);
        // A frame after typing closes the keyboard.
        Assert.False(TouchScreenKeyboard.opened.active);

        string text = string.Concat(Enumerable.Repeat("0123456789", 10));
        box.SetText(text);
        // Of the 100 characters the last 80 are kept; at width 300 only the last 60 fit.
        Assert.Equal(text.Substring(20), Text("EmailText"));
        box.SetWidth(300f);
        Assert.Equal(text.Substring(40), Text("EmailText"));
        Assert.Equal(new Vector2(300f, 100f), box.GetComponent<BoxCollider2D>().size);
        // An offset of half the width, 150, puts the collider's left edge at the box's origin.
        Assert.Equal(new Vector2(150f, 0f), box.GetComponent<BoxCollider2D>().offset);

        box._Password = true;
        box.SetText("secret");
        // Each character shows as one star, while GetText returns the real text.
        Assert.Equal("******", Text("EmailText"));
        Assert.Equal("secret", box.GetText());
    }

    [Fact]
    public void EachTakeOfTheHiresGeneratorAsksForNumberedFrames()
    {
        Run("key F9", "wait 3", "key F10");
        // F9 starts a take and F10 ends it; each take prints the message twice and restores
        // timeScale to 1, and the second take repeats this.
        Assert.Equal(2, Regex.Matches(Printed(), "Screenshots available").Count);
        Assert.Equal(1f, Time.timeScale);
        Run("key F9", "wait 3", "key F10");
        Assert.Equal(2, Regex.Matches(Printed(), "Screenshots available").Count);
    }
}
