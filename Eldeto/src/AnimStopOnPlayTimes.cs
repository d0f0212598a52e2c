/// <summary>
/// 序列帧动画播放到指定次数停止时的回调
/// </summary>
public delegate void AnimStopOnPlayTimes(UISpriteAnimationDrasazo anim);
