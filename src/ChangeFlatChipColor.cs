/*
 * Maps a color index to the name of a flat coin sprite and applies it through the inherited sprite
 * setter. Indices 0 to 5 select plain, blue, red, purple, black and yellow.
 */
using UnityEngine;

public class ChangeFlatChipColor : SpriteChange {

    public	string	GetColor(int colorIndex) {
        string sprite = string.Empty;       // The sprite
        switch (colorIndex) {
            case 0:
                sprite = "Sprite_CoinLayingFlat";
                break;
            case 1:
                sprite = "Sprite_CoinLayingFlat_blue";
                break;
            case 2:
                sprite = "Sprite_CoinLayingFlat_red";
                break;
            case 3:
                sprite = "Sprite_CoinLayingFlat_purple";
                break;
            case 4:
                sprite = "Sprite_CoinLayingFlat_black";
                break;
            case 5:
                sprite = "Sprite_CoinLayingFlat_yellow";
                break;
            // Any index outside 0 to 5 leaves the name empty, and ChangeColor still passes that
            // result to SetSprite.
            default:
                break;
        }
        return ( sprite );
    }

    public  void    ChangeColor(int colorIndex) {
        SetSprite(GetColor(colorIndex));
    }
}
