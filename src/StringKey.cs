/// <summary>
/// Keys naming interface strings: menu and language labels, game status fields, side names and
/// end-game results.
/// </summary>
public enum StringKey {
    UIMenu, UISettings, UIInfo,  UILanguage, UILangEn, UILangRu, UIBack,  UIBackQuestion,  UIYes,  UINo,  
    UIGameState, UITurnName, UIMoveCount,UIHalfMoveCount, 
    UISenteRoyal, UIGoteRoyal, UISenteLoss, UIGoteLoss, UIFlip, UIHide,
    UISente, UIGote, UIDefeated, UIVictory
}
