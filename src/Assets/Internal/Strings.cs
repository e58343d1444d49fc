/*
 * Holds every UI label and piece name as a LocString that pairs an English and a Russian text, and
 * picks one of them at lookup time from a Language value. Strings exposes these as static fields
 * built by their initializers; callers read a field and call Get with the current language. Piece
 * names come in pairs: a base name and a TName whose text, as "Promoted Knight" shows, names the
 * promoted form. King, Lion and Queen have no TName.
 */
using System;

namespace Assets.Internal
{
    /// <summary>
    /// Neither text can change after construction, since both fields are private and only Get reads
    /// them.
    /// </summary>
    public class LocString
    {
        /// <summary>
        /// Returned for English and for any Language value that has no case in Get.
        /// </summary>
        private string EnStr;
        /// <summary>
        /// Returned only for Language.Russian.
        /// </summary>
        private string RuStr;

        /// <summary>
        /// Контейнер строки под разные языки
        /// </summary>
        /// <param name="enString"> Английская строка </param>
        /// <param name="ruString"> Русская  строка </param>
        public LocString(string enString, string ruString)
        {
            // No null or empty check is made: whatever is passed is stored and later returned
            // unchanged by Get.
            EnStr = enString;
            RuStr = ruString;
        }

        /// <summary>
        /// Получить строку на указанном языке
        /// </summary>
        /// <param name="language"> Желаемый язык </param>
        public string Get(Language language)
        {
            // Chooses the text by exact enum value; for example, Get(Language.Russian) on UIYes
            // returns the Russian text for "Yes".
            switch (language)
            {
                case Language.English: return EnStr;
                case Language.Russian: return RuStr;
                // Any other Language value falls back to the English text, so a new language
                // without a case here shows English.
                default: return EnStr;
            }
        }
    }

    /// <summary>
    /// Внесенные в игру строки
    /// </summary>
    public static class Strings
    {
        //Интерфейс
        public static LocString UIMenu = new LocString("Menu", "Меню");
        public static LocString UISettings = new LocString("Settings", "Настройки");
        public static LocString UIInfo = new LocString("Info", "Инфо");

        public static LocString UISettingsLanguage = new LocString("Language", "Язык");
        public static LocString UISettingsEnglish = new LocString("English", "Английский");
        public static LocString UISettingsRussian = new LocString("Russian", "Русский");

        public static LocString UIBack = new LocString("Back", "Назад");
        public static LocString UIBackQuestion = new LocString("This action will interrupt current game process. Continue ?", "Это действие прервет текущий игровой процесс. Продолжить ?");

        public static LocString UIYes = new LocString("Yes", "Да");
        public static LocString UINo = new LocString("No", "Нет");

        public static LocString UIGameState = new LocString("Game state", "Состояние игры");
        public static LocString UISenteTurnName = new LocString("Sente's turn", "Ход сентэ");
        public static LocString UIGoteTurnName = new LocString("Gote's turn", "Ход готэ");
        /// <summary>
        /// These label prefixes end in " : " in both languages, down to UIGoteLossCount, so a
        /// number appended to Get's result reads as label and value.
        /// </summary>
        public static LocString UIMoveCount = new LocString("Move count : ", "Кол-во ходов : ");
        public static LocString UIHalfMoveCount = new LocString("Half-move count : ", "Кол-во полуходов : ");
        public static LocString UISenteRoyalCount = new LocString("Sente royal count : ", "Королевские фигуры сентэ : ");
        public static LocString UIGoteRoyalCount = new LocString("Gote royal count : ", "Королевские фигуры готэ : ");
        public static LocString UISenteLossCount = new LocString("Sente piece loss count : ", "Потери сентэ : ");
        public static LocString UIGoteLossCount = new LocString("Gote piece loss count : ", "Потери готэ : ");
        public static LocString UIFlip = new LocString("Flip board", "Перевернуть");
        public static LocString UIHide = new LocString("Hide", "Скрыть");
        public static LocString UISente = new LocString("Sente", "Сентэ");
        public static LocString UIGote = new LocString("Gote", "Готэ");
        public static LocString UIDefeated = new LocString("Defeated", "Поражение");
        public static LocString UIVictory = new LocString("Victory", "Победа");

        //Названия фигур
        public static LocString KnightName = new LocString("Knight", "Конь");
        /// <summary>
        /// The T field of each pair holds the second name; for Knight the English text reads
        /// "Promoted Knight".
        /// </summary>
        public static LocString KnightTName = new LocString("Promoted Knight", "Превращенный Конь");

        public static LocString LanceName = new LocString("Lance", "Стрелка");
        public static LocString LanceTName = new LocString("White Horse", "Белый Конь");

        public static LocString FerociousLeopardName = new LocString("Ferocious Leopard", "Яростный Леопард");
        /// <summary>
        /// This text matches BishopName, and other T names repeat base names too, such as
        /// GoldGeneralTName and RookName, or KirinTName and LionName. They are still separate
        /// LocString objects, so comparing them by reference will not find them equal.
        /// </summary>
        public static LocString FerociousLeopardTName = new LocString("Bishop", "Слон");

        public static LocString CopperGeneralName = new LocString("Copper General", "Медный Генерал");
        public static LocString CopperGeneralTName = new LocString("Side Mover", "Горизонтальный Ходок");

        public static LocString SilverGeneralName = new LocString("Silver General", "Серебрянный Генерал");
        public static LocString SilverGeneralTName = new LocString("Vertical Mover", "Вертикальный Ходок");

        public static LocString GoldGeneralName = new LocString("Gold General", "Золотой Генерал");
        public static LocString GoldGeneralTName = new LocString("Rook", "Ладья");

        /// <summary>
        /// King has no T counterpart, and neither do Lion and Queen below.
        /// </summary>
        public static LocString KingName = new LocString("King", "Король");

        public static LocString DrunkElephantName = new LocString("Drunk elephant", "Пьяный Слон");
        public static LocString DrunkElephantTName = new LocString("Prince", "Принц");

        public static LocString ReverseChariotName = new LocString("Reverse chariot", "Контрстрелка");
        public static LocString ReverseChariotTName = new LocString("Whale", "Кит");

        public static LocString BishopName = new LocString("Bishop", "Слон");
        public static LocString BishopTName = new LocString("Dragon Horse", "Лошадиный Дракон");

        public static LocString BlindTigerName = new LocString("Blind Tiger", "Слепой Тигр");
        public static LocString BlindTigerTName = new LocString("Flying Stag", "Летающий Олень");

        public static LocString KirinName = new LocString("Kirin", "Единорог");
        public static LocString KirinTName = new LocString("Lion", "Лев");

        public static LocString PhoenixName = new LocString("Phoenix", "Феникс");
        public static LocString PhoenixTName = new LocString("Queen", "Ферзь");

        /// <summary>
        /// SideMoverName shares its texts with CopperGeneralTName, and VertMoverName shares its
        /// texts with SilverGeneralTName.
        /// </summary>
        public static LocString SideMoverName = new LocString("Side Mover", "Горизонтальный Ходок");
        public static LocString SideMoverTName = new LocString("Free Boar", "Бегающий Вепрь");

        public static LocString VertMoverName = new LocString("Vertical Mover", "Вертикальный Ходок");
        public static LocString VertMoverTName = new LocString("Flying Ox", "Летающий Бык");

        public static LocString RookName = new LocString("Rook", "Ладья");
        public static LocString RookTName = new LocString("Dragon King", "Королевский Дракон");

        public static LocString DragonHorseName = new LocString("Dragon Horse", "Лошадиный Дракон");
        public static LocString DragonHorseTName = new LocString("Horned Falcon", "Рогатый Сокол");

        public static LocString DragonKingName = new LocString("Dragon King", "Королевский Дракон");
        public static LocString DragonKingTName = new LocString("Soaring Eagle", "Парящий Орёл");

        public static LocString LionName = new LocString("Lion", "Лев");

        public static LocString QueenName = new LocString("Queen", "Ферзь");

        public static LocString PawnName = new LocString("Pawn", "Пешка");
        public static LocString PawnTName = new LocString("Tokin", "Токин");

        public static LocString GoBetweenName = new LocString("Go-between", "Посредник");
        /// <summary>
        /// The English text capitalises "Elephant", unlike DrunkElephantName's "Drunk elephant", so
        /// the two differ as strings.
        /// </summary>
        public static LocString GoBetweenTName = new LocString("Drunk Elephant", "Пьяный Слон");
    }
}
