/*
 * Gives a button press feedback and a gray-out state. Init finds the collider and the sprite or
 * texture, and adds a scale tween plus a UIPlayTween that plays it on press. When the button asks
 * for a color tween, Init also adds darkening color tweens to the button and its child widgets and
 * records their original colors. Enable switches the collider and calls GrayScale with the
 * opposite flag. GrayScale stores the flag, and Reset restores scale and colors, resets tween
 * endpoints and grays or ungrays the sprite, texture and children. Init must run before Enable or
 * GrayScale, because Reset ends in SetTween, which writes to the tweens Init adds.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// UI Button 셋팅에 대한 컴포넌트의 Util 클래스
///  -Button 이미지 회색으로
///  -Button 터치 막기
///  -Button 연출처리 - Scale, Color
/// </summary>
public class AcUIButton_Util : MonoBehaviour
{
    /// <summary>
    /// These three lists are appended together in Init, so index i in _colorTweenChild,
    /// _originalColors and _childWidgets refers to the same child widget; Reset relies on that
    /// pairing.
    /// </summary>
    private List< TweenColor > _colorTweenChild       = new List< TweenColor >();
    private List< Color >      _originalColors        = new List< Color >();
    private List< ChildWidget > _childWidgets         = new List< ChildWidget >();
    /// <summary>
    /// Widgets in this list get no child color tween and no ChildWidget entry, so they neither
    /// flash on press nor gray out through this class.
    /// </summary>
    public  List< UIWidget >    _disableTweenList     = new List< UIWidget >();
    private bool                _enableTween          = true;
    private Color               _originalColor        = Color.white;
    private Collider2D          _collider;
    private UISprite            _sprite;
    private UITexture           _texture;
    private TweenScale          _scaleTween;
    private TweenColor          _colorTween;
    private UIPlayTween         _playTween;
    private bool                _isGray        = false;
    private bool                _onlySpriteGry = false;
    
    
    public void Init()
    {
        //collider 찾기
        if ( _collider == null )
            AcGameObject.FindComponent< Collider2D >( gameObject, name, ref _collider, false );

        //Sprite 찾기
        if ( _sprite == null )
            _sprite = GetComponent< UISprite >();

        // A texture is looked up only when there is no sprite, so an object with both is treated
        // as a sprite button.
        if ( _sprite == null && _texture == null )
            _texture = GetComponent< UITexture >();

        
        // A texture without a material gets a new one built from the named gray shader.
        if ( _texture != null && _texture.material == null )
        {
            var material = new Material( Shader.Find( "Unlit/Transparent Colored (Gray)" ) );
            _texture.material = material;

        }


        // The AcUIButton on the same object supplies p_onClickTweenColor, which decides whether
        // any color tweens are added.
        var button = GetComponent< AcUIButton >();


        if ( _enableTween )
        {
            //scale tween
            if ( _scaleTween == null )
                _scaleTween = gameObject.AddComponent< TweenScale >();

            // The null checks before AddComponent stop repeated Init calls from stacking extra
            // tween components.
            if ( _playTween == null )
                _playTween = gameObject.AddComponent< UIPlayTween >();


            if ( button.p_onClickTweenColor )
            {
                //color tween
                var widget = gameObject.GetComponent< UIWidget >();
                // The root color tween is made once, and _originalColor is captured at that
                // moment; Reset later restores the widget to this color.
                if ( _colorTween == null && widget != null )
                {
                    _colorTween    = gameObject.AddComponent< TweenColor >();
                    _colorTween    = SetTweenColor( _colorTween, widget.color );
                    _originalColor = widget.color;
                }

                //UI 배경 내의 childwidget 들은 누를 때 반짝 효과가 더 좋아서 리팩토링
                var childWidgets = transform.GetComponentsInChildren< UIWidget >();
                // Children are collected only while the list is empty, so later Init calls do not
                // append again and the three lists stay index-aligned.
                if ( _colorTweenChild.Count <= 0 )
                {
                    foreach ( UIWidget childWidget in childWidgets )
                    {
                        // GetComponentsInChildren also returns the root widget, but the root
                        // already carries the TweenColor added above and is skipped. Children are
                        // also skipped when listed in _disableTweenList, when they already have a
                        // TweenColor, or when their name contains "new" in any letter case.
                        if ( !_disableTweenList.Contains( childWidget ) &&
                             childWidget.gameObject.GetComponent< TweenColor >() == null &&
                             !childWidget.gameObject.name.ToLower().Contains( "new" ) )
                        {
                            var colorTweenChild = childWidget.gameObject.AddComponent< TweenColor >();
                            colorTweenChild = SetTweenColor( colorTweenChild, childWidget.color );

                            _originalColors.Add( childWidget.color );
                            _colorTweenChild.Add( colorTweenChild );
                            _childWidgets.Add( new ChildWidget( childWidget ) );
                        }
                    }
                }
            }

            SetTween();
        }
    }

    /// <summary>
    /// obj의 터치 활성 비 활성화
    /// </summary>
    /// <param name="isEnable"></param>
    public void Enable( bool isEnable )
    {
        if ( _collider != null )
            _collider.enabled = isEnable;

        // A disabled button is drawn gray and an enabled one normally.
        GrayScale( !isEnable );
    }
    
    #region GrayScale

    /// <summary>
    /// 버튼 텍스쳐 그리기
    /// </summary>
    /// <param name="gray"></param>
    public void GrayScale( bool gray )
    {
        _isGray = gray;
        // Reset reapplies the whole visual state from _isGray, not just the gray part.
        Reset();
    }

    private void Reset()
    {
        // Snaps the scale back to one in case a press left the scale tween at its 0.98 end.
        this.transform.localScale = Vector3.one;
        var widget = gameObject.GetComponent< UIWidget >();
        // The root color is restored only when a color tween exists, because only then was
        // _originalColor taken from the widget; otherwise it is still white.
        if ( widget != null && _colorTween != null )
            widget.color = _originalColor;

        //ColorTween 처리
        if ( _colorTween != null )
        {
            _colorTween = SetTweenColor( _colorTween, _originalColor );
        }

        if ( _colorTweenChild.Count > 0 )
        {
            for ( int i = 0; i < _colorTweenChild.Count; i++ )
            {
               
                    //라벨은 UISprite가 아니기에 color 값을 이용해 그리기 불가능. 그리기 위해서 따로 텍스쳐 값을 받아오거나 처리하는 방식일것으로 추청됨.
                    if ( _colorTweenChild[ i ].GetComponent< UILabel >() == null )
                    {
                        // Labels are skipped here, and their gray look is handled by ChildWidget.
                        // Other children get their recorded color back, and their tween is reset
                        // to start from it.
                        _colorTweenChild[ i ].transform.GetComponent< UIWidget >().color = _originalColors[ i ];
                        _colorTweenChild[ i ] = SetTweenColor( _colorTweenChild[ i ], _originalColors[ i ] );                     
                    }
            }
        }


        if ( _sprite != null )
        {
            // When _onlySpriteGry is set, the sprite stays gray whatever _isGray says.
            if ( _onlySpriteGry )
            {
                _sprite.GrayScale( true );
            }
            else
            {
                _sprite.GrayScale( _isGray );
            }
        }

        if ( _texture != null )
        {
            _texture.GrayScale( _isGray );
        }


        if ( _childWidgets != null )
        {
            foreach ( var childWidget in _childWidgets )
            {
                childWidget.GrayScale( _isGray );
            }
        }


        // SetTween uses _scaleTween and _playTween, so Reset needs Init to have created them.
        SetTween();
    }

    #endregion

    #region Tween 설정

    /// <summary>
    /// Unity's Color subtraction is per channel and keeps alpha here because the gray offset's
    /// alpha is 0. For example, white (1,1,1,1) tweens to (0.75,0.75,0.75,1). The 0.001 s duration
    /// makes the flash effectively instant, and the tween starts disabled so it only runs when the
    /// play tween fires.
    /// </summary>
    private TweenColor SetTweenColor( TweenColor tween, Color original )
    {
        var grayColor = new Color( .25f, .25f, .25f, 0 );
        tween.from     = original;
        tween.to       = original - grayColor;
        tween.duration = 0.001f;
        tween.enabled  = false;

        return tween;
    }

    private void SetTween()
    {
        //scale Tween
        _scaleTween.from     = Vector3.one;
        // Pressing shrinks the button by 2%.
        _scaleTween.to       = Vector3.one * 0.98f;
        _scaleTween.duration = 0.001f;
        _scaleTween.enabled  = false;

        //Play Tween
        _playTween.trigger         = AnimationOrTween.Trigger.OnPress;
        // Including children makes the same press also play the TweenColor components added to
        // child widgets.
        _playTween.includeChildren = true;
    }

    #endregion

    public bool IsGrayScale()
    {
        return _isGray;
    }

    #region ChildWidget
    
    /// <summary>
    /// ColorTween 처리
    /// UISprite or UILabel 회색처리
    /// </summary>
    public class ChildWidget
    {
        private UISprite mSprite;
        private UILabel  mLabel;
        private Color    originalColor;
        private UILabel.Effect labelEffect;
        /// <summary>
        /// 200 of 255 on each color channel, fully opaque.
        /// </summary>
        private readonly Color GRAY_LABEL_COLOR = new Color32( 200, 200, 200, 255 );


        /// <summary>
        /// Wraps a widget as either a sprite or a label. A sprite takes precedence, and if the
        /// widget is neither, GrayScale does nothing.
        /// </summary>
        public ChildWidget( UIWidget widget )
        {
            mSprite = null;
            mLabel  = null;
            
            originalColor = Color.white;
            labelEffect = UILabel.Effect.None;
            var sprite = widget.GetComponent< UISprite >();

            if ( sprite != null )
            {
                mSprite = sprite;
                originalColor = sprite.color;
                // Returning here means a widget that has a sprite is never also treated as a
                // label.
                return;
            }
            
            //sprite 아닐 경우 라벨 찾는다.
            var label = widget.GetComponent< UILabel >();
            if ( label != null )
            {
                mLabel = label;
                originalColor = label.color;
                labelEffect = label.effectStyle;
            }
        }

        public void GrayScale( bool gray )
        {
            if ( mSprite != null )
            {
                mSprite.GrayScale( gray );
            }
            else if ( mLabel != null )
            {
                // Labels are grayed by swapping in the fixed gray and removing their effect style;
                // ungraying restores the color and effect captured in the constructor.
                mLabel.color       = gray ? GRAY_LABEL_COLOR : originalColor;
                mLabel.effectStyle = gray ? UILabel.Effect.None : labelEffect;
            }
        }
    }

    #endregion
    
    
    
    
}
