/*
 * Provides a fixed table of string constants. Each one is made by appending a parenthesised pair
 * of numbers to one shared prefix, which holds a resource path and a bracketed pair. The private
 * prefix constant feeds nearly every public constant, and C# folds each such concatenation into a
 * single literal at compile time, so no code runs and no state is shared. Callers read the values
 * through the class name, with no method, setup step or call order to follow.
 */
namespace CALRIBEX.LANVARO.Model
{
    /// <summary>
    /// Contains only const fields, so an instance holds nothing that the type name does not already
    /// give. Because every field is a compile-time constant, any of them can serve as a switch case
    /// label or an attribute argument. The flip side is that assemblies referencing these values
    /// copy them in when they are compiled, so a changed value reaches them only after they are
    /// rebuilt.
    /// </summary>
    public class IconLibraryOld
    {
        /// <summary>
        /// Shared prefix for every entry that names it: the "library:" tag, the resource path and
        /// the bracketed pair "[24,24]", which repeats the two numbers in the file name. It is
        /// private, so outside code only sees it as the start of a finished value such as DEFAULT
        /// or UNKNOWN. Changing this text changes every entry built from LIBRARY_URL at once, but
        /// not the two calculator entries that spell the prefix out.
        /// </summary>
        private const string LIBRARY_URL = "library:Resources/CALRIBEX.ASF.Model/Resources/Icons/icons24x24.png[24,24]";


        /// <summary>
        /// The finished value is the prefix followed by "(0,0)". For example, the whole string is
        /// "library:Resources/CALRIBEX.ASF.Model/Resources/Icons/icons24x24.png[24,24](0,0)". This
        /// is the only entry that uses 0 for both coordinates.
        /// </summary>
        public const string DEFAULT = LIBRARY_URL + "(0,0)";
        /// <summary>
        /// Stands ahead of the list, which otherwise runs mostly in alphabetical order of name.
        /// Order inside the class has no effect on any value, and the full value here is the prefix
        /// followed by "(8,20)".
        /// </summary>
        public const string MISC_QUOTE_ONE_BIG = LIBRARY_URL + "(8,20)";
        /// <summary>
        /// Every suffix in the list has the form "(a,b)" with no spaces. Across the entries the
        /// first number runs from 1 to 10 and the second from 1 to 33, and DEFAULT's "(0,0)" is the
        /// only zero pair. A new entry that keeps this form will match its neighbours; here the
        /// finished string ends in "(1,29)".
        /// </summary>
        public const string ACTIVITIES_SHOW = LIBRARY_URL + "(1,29)";
        public const string ALERT_RINGING = LIBRARY_URL + "(1,22)";
        public const string ARCHIVE_ORDNERS = LIBRARY_URL + "(3,25)";
        public const string AREA_PERSONAL = LIBRARY_URL + "(9,25)";
        /// <summary>
        /// The four ARROW_..._IN_CIRCLE entries share the second number 2 and differ only in the
        /// first: up is 1, down 2, left 3 and right 4. Their strings therefore differ in a single
        /// character just before the comma.
        /// </summary>
        public const string ARROW_DOWN_IN_CIRCLE = LIBRARY_URL + "(2,2)";
        public const string ARROW_LEFT_IN_CIRCLE = LIBRARY_URL + "(3,2)";
        public const string ARROW_LIGHT = LIBRARY_URL + "(5,28)";
        public const string ARROW_REDO = LIBRARY_URL + "(1,26)";
        public const string ARROW_REFRESH= LIBRARY_URL + "(8,26)";
        public const string ARROW_RIGHT_IN_CIRCLE = LIBRARY_URL + "(4,2)";
        public const string ARROW_UP_IN_CIRCLE = LIBRARY_URL + "(1,2)";
        public const string AUTHORIZED = LIBRARY_URL + "(6,25)";
        public const string BACK_IN_TIME_HISTORY = LIBRARY_URL + "(2,25)";
        public const string BADGE_MEMBERSHIP = LIBRARY_URL + "(4,25)";
        public const string BAG_MONEY_EURO= LIBRARY_URL + "(8,16)";
        public const string BALLOON_DARK= LIBRARY_URL + "(4,17)";
        public const string BARCODE= LIBRARY_URL + "(5,26)";
        public const string BED_WITH_SLEEPING_PERSON= LIBRARY_URL + "(5,29)";
        public const string BIRTHDAY_CAKE= LIBRARY_URL + "(9,24)";
        public const string BLACK_SQUARE= LIBRARY_URL + "(10,18)";
        public const string BLOCKS= LIBRARY_URL + "(10,8)";
        public const string BOOK_DARK= LIBRARY_URL + "(8,23)";
        public const string BOOK_TRANSPARANT= LIBRARY_URL + "(2,6)";
        public const string BOX_ARCHIVE= LIBRARY_URL + "(3,23)";
        public const string BOX_FRONT= LIBRARY_URL + "(6,20)";
        public const string BOX_SHIPPED= LIBRARY_URL + "(4,20)";
        public const string BOX_WITH_LABELS= LIBRARY_URL + "(5,20)";
        public const string BUILDING_BLOCKS_SHAPE_PYRAMID= LIBRARY_URL + "(5,30)";
        public const string BUILDING_CHURCH= LIBRARY_URL + "(5,27)";
        public const string BUILDING_GOVERMENT= LIBRARY_URL + "(9,14)";
        public const string BUILDING_HIGH_TOWER= LIBRARY_URL + "(9,28)";
        public const string BUILDING_TWO_SEPARATED= LIBRARY_URL + "(10,25)";
        public const string BUILDING_TWO_TOWERS= LIBRARY_URL + "(7,25)";
        public const string BUNGALOW= LIBRARY_URL + "(2,13)";
        /// <summary>
        /// Written out in full instead of as LIBRARY_URL plus a suffix. The text before "(10,26)"
        /// matches LIBRARY_URL character for character, so the value has the same form as its
        /// neighbours. An edit to LIBRARY_URL does not reach this line, though, and would have to
        /// be copied here by hand.
        /// </summary>
        public const string CALCULATOR ="library:Resources/CALRIBEX.ASF.Model/Resources/Icons/icons24x24.png[24,24](10,26)";
        /// <summary>
        /// Also spells out the prefix, so the same hand edit applies here. Its pair "(5,5)" differs
        /// from CALCULATOR's "(10,26)", so the two constants are separate strings despite their
        /// similar names.
        /// </summary>
        public const string CALCULATOR_ICON = "library:Resources/CALRIBEX.ASF.Model/Resources/Icons/icons24x24.png[24,24](5,5)";
        public const string CALENDAR_WITH_CLOCK_DATETIME= LIBRARY_URL + "(6,24)";
        public const string CALENDAR_WITHOUT_NUMBER= LIBRARY_URL + "(2,11)";
        public const string CALENDER_WITH_NUMBER_17= LIBRARY_URL + "(10,2)";
        public const string CAMERA= LIBRARY_URL + "(5,2)";
        public const string CAMERA_IN_CIRCLE= LIBRARY_URL + "(6,2)";
        public const string CAMERA_MOVIE= LIBRARY_URL + "(7,15)";
        public const string CAP= LIBRARY_URL + "(6,9)";
        public const string CAR= LIBRARY_URL + "(3,14)";
        public const string CART_OPEN_EMPTY= LIBRARY_URL + "(3,7)";
        public const string CART_PUTTING_IN_ARROW= LIBRARY_URL + "(4,7)";
        public const string CASE_BUSINESS= LIBRARY_URL + "(9,19)";
        public const string CASE_DARK=LIBRARY_URL + "(2,15)";
        public const string CHART_BAR__BLACK_BARS_WITH_LINE_BELOW= LIBRARY_URL + "(10,4)";
        public const string CHART_BAR_WITH_CHART_LINE= LIBRARY_URL + "(5,15)";
        public const string CHART_PIE_ONE_SEPARATED_PIECE_TRANSPARANT= LIBRARY_URL + "(9,4)";
        public const string CHART_PIE_TWO_SEPARATED_PIECES_DARK= LIBRARY_URL + "(4,15)";
        public const string CHAT_CLOUD_DARK= LIBRARY_URL + "(4,11)";
        public const string CHAT_CLOUD_DARK_ROUND_CLOUD= LIBRARY_URL + "(3,9)";
        public const string CHAT_CLOUD_WITH_LINES= LIBRARY_URL + "(7,11)";
        /// <summary>
        /// The outer parentheses change nothing: the expression is still a constant concatenation.
        /// The value is the prefix followed by "(4,1)", exactly as it would be without them.
        /// </summary>
        public const string CHAT_TRANSPARANT_CLOUD=(LIBRARY_URL + "(4,1)");
        public const string CHECK_SIGN= LIBRARY_URL + "(7,4)";
        public const string CLASS_WITH_LIQUID= LIBRARY_URL + "(10,11)";
        public const string CLIPBOARD_DARK= LIBRARY_URL + "(6,21)";
        public const string CLOCK= LIBRARY_URL + "(7,2)";
        public const string CLOCK_WITH_BELLS= LIBRARY_URL + "(2,19)";
        public const string CLOUD= LIBRARY_URL + "(5,12)";
        public const string CLOUD_LARGE_DROPS_OF_RAIN= LIBRARY_URL + "(1,13)";
        public const string CLOUD_LIGHTNING= LIBRARY_URL + "(9,12)";
        public const string CLOUD_RAINING= LIBRARY_URL + "(6,12)";
        public const string CLOUD_REFRESH_ARROWS= LIBRARY_URL + "(8,30)";
        public const string CLOUD_SNOWING= LIBRARY_URL + "(10,12)";
        public const string CLOUD_UPDATE_ARROW= LIBRARY_URL + "(7,30)";
        public const string CLOUD_WITH_FLOCKS= LIBRARY_URL + "(2,4)";
        public const string COFFEE_CUP= LIBRARY_URL + "(2,12)";
        public const string COFFEE_STARBUCKS= LIBRARY_URL + "(1,12)";
        public const string COG= LIBRARY_URL + "(4,3)";
        public const string COGS= LIBRARY_URL + "(5,3)";
        public const string COLUMNS= LIBRARY_URL + "(3,20)";
        public const string COMBOBOX_SELECTION_BOX= LIBRARY_URL + "(1,28)";
        public const string CONNECTED_DOTS= LIBRARY_URL + "(1,5)";
        public const string CONSTRUCTOR_CAP= LIBRARY_URL + "(3,10)";
        public const string CONTROLER_GAME= LIBRARY_URL + "(8,15)";
        public const string CRAYON_PENCIL= LIBRARY_URL + "(9,17)";
        public const string CREDIT_CARD_DARKS= LIBRARY_URL + "(4,9)";
        public const string CREDIT_CARD_TRANSPARANT= LIBRARY_URL + "(8,5)";
        public const string CROSS_IN_BLACK_CIRCLE= LIBRARY_URL + "(8,6)";
        public const string CROSS_SIGN= LIBRARY_URL + "(8,4)";
        public const string CYCLE= LIBRARY_URL + "(10,30)";
        public const string DASHBOARD_GAUGE= LIBRARY_URL + "(3,27)";
        public const string DATABASE_STORE= LIBRARY_URL + "(3,8)";
        public const string DIAMOND= LIBRARY_URL + "(4,19)";
        public const string DOCUMENT_DOC= LIBRARY_URL + "(9,3)";
        public const string DOCUMENT_EMPTY= LIBRARY_URL + "(6,3)";
        public const string DOCUMENT_EMPTY_DARK= LIBRARY_URL + "(1,14)";
        public const string DOCUMENT_GROUPBY= LIBRARY_URL + "(9,8)";
        public const string DOCUMENT_LINES= LIBRARY_URL + "(7,3)";
        public const string DOCUMENT_PDF= LIBRARY_URL + "(8,3)";
        public const string DOCUMENT_SENDING_OUT= LIBRARY_URL + "(3,22)";
        public const string DOCUMENT_SIGNED= LIBRARY_URL + "(5,14)";
        public const string DOCUMENT_TWO_TRANSPARANT= LIBRARY_URL + "(5,25)";
        public const string DOCUMENT_WITH_LINES= LIBRARY_URL + "(7,28)";
        public const string DOCUMENT_WITH_TABLE= LIBRARY_URL + "(6,28)";
        public const string DOCUMENT_WITH_UNORDERED_LIST= LIBRARY_URL + "(10,23)";
        public const string DOCUMENT_ZIPPED= LIBRARY_URL + "(6,26)";
        public const string DOCUMTNS= LIBRARY_URL + "(10,3)";
        public const string DOTS_HORIZONTAL_THREE= LIBRARY_URL + "(1,21)";
        public const string DOTS_RELATION_BETWEEN_LINES= LIBRARY_URL + "(10,9)";
        public const string DOTS_VERTICAL_THREE= LIBRARY_URL + "(6,22)";
        /// <summary>
        /// The EMPTY-numbered entries are built exactly like the named ones, each with its own
        /// pair; for example, EMPTY21 is the prefix followed by "(3,13)". This run holds EMPTY21
        /// through EMPTY62 in order, with EMPTY64 directly after it. EMPTY65, EMPTY66 and EMPTY67
        /// sit further down among other names.
        /// </summary>
        public const string EMPTY21= LIBRARY_URL + "(3,13)";
        public const string EMPTY22= LIBRARY_URL + "(7,13)";
        public const string EMPTY23= LIBRARY_URL + "(10,13)";
        public const string EMPTY24= LIBRARY_URL + "(3,16)";
        public const string EMPTY25= LIBRARY_URL + "(4,16)";
        public const string EMPTY26= LIBRARY_URL + "(10,16)";
        public const string EMPTY27= LIBRARY_URL + "(2,17)";
        public const string EMPTY28= LIBRARY_URL + "(3,17)";
        public const string EMPTY29= LIBRARY_URL + "(5,17)";
        public const string EMPTY30= LIBRARY_URL + "(1,18)";
        public const string EMPTY31= LIBRARY_URL + "(2,18)";
        public const string EMPTY32= LIBRARY_URL + "(5,18)";
        public const string EMPTY33= LIBRARY_URL + "(6,18)";
        public const string EMPTY34= LIBRARY_URL + "(7,18)";
        public const string EMPTY35= LIBRARY_URL + "(8,18)";
        public const string EMPTY36= LIBRARY_URL + "(9,18)";
        public const string EMPTY37= LIBRARY_URL + "(3,19)";
        public const string EMPTY38= LIBRARY_URL + "(6,19)";
        public const string EMPTY39= LIBRARY_URL + "(7,19)";
        public const string EMPTY40= LIBRARY_URL + "(8,19)";
        public const string EMPTY41= LIBRARY_URL + "(7,20)";
        public const string EMPTY42= LIBRARY_URL + "(9,20)";
        public const string EMPTY43= LIBRARY_URL + "(5,21)";
        public const string EMPTY44= LIBRARY_URL + "(7,21)";
        public const string EMPTY45= LIBRARY_URL + "(8,21)";
        public const string EMPTY46= LIBRARY_URL + "(9,21)";
        public const string EMPTY47= LIBRARY_URL + "(2,22)";
        public const string EMPTY48= LIBRARY_URL + "(4,22)";
        public const string EMPTY49= LIBRARY_URL + "(7,22)";
        public const string EMPTY50= LIBRARY_URL + "(1,23)";
        public const string EMPTY51= LIBRARY_URL + "(7,23)";
        public const string EMPTY52= LIBRARY_URL + "(9,23)";
        public const string EMPTY53= LIBRARY_URL + "(2,24)";
        public const string EMPTY54= LIBRARY_URL + "(4,24)";
        public const string EMPTY55= LIBRARY_URL + "(5,24)";
        public const string EMPTY56= LIBRARY_URL + "(3,26)";
        public const string EMPTY57= LIBRARY_URL + "(4,27)";
        public const string EMPTY58= LIBRARY_URL + "(6,27)";
        public const string EMPTY59= LIBRARY_URL + "(7,27)";
        public const string EMPTY60= LIBRARY_URL + "(10,27)";
        public const string EMPTY61 = LIBRARY_URL + "(4,28)";
        public const string EMPTY62 = LIBRARY_URL + "(9,30)";
        public const string EMPTY64 = LIBRARY_URL + "(10,20)";
        public const string EURO_IN_CIRCLE= LIBRARY_URL + "(1,4)";
        public const string EVENT= LIBRARY_URL + "(8,28)";
        public const string EXPORT= LIBRARY_URL + "(1,24)";
        public const string EYE_DARK_DETAIL_INFORMATION = LIBRARY_URL + "(6,16)";
        public const string FAMILY_TREE = LIBRARY_URL + "(4,12)";
        public const string FEED_FOOT_WALKING= LIBRARY_URL + "(5,9)";
        public const string FEMALE_FULL_TALL= LIBRARY_URL + "(1,15)";
        public const string FEMALE_SIGN= LIBRARY_URL + "(9,7)";
        public const string FENCE_PARK= LIBRARY_URL + "(10,7)";
        public const string FILTER= LIBRARY_URL + "(4,26)";
        /// <summary>
        /// Its second number, 33, is the largest in the list. Only this entry,
        /// MALE_MODERN_TALL_FULL at 32 and SCOOTER at 31 go above 30.
        /// </summary>
        public const string FINISH_FLAG= LIBRARY_URL + "(3,33)";
        public const string FLAG_BLACK= LIBRARY_URL + "(5,6)";
        public const string FLIGHT_CASE_TROLEY= LIBRARY_URL + "(6,8)";
        public const string FOLDER_BLACK= LIBRARY_URL + "(3,5)";
        public const string FOLDER_TRANSPARANT= LIBRARY_URL + "(2,5)";
        public const string FOLDER_TRANSPARANT_OPEN= LIBRARY_URL + "(8,24)";
        public const string FORK_KNIFE_RESTAURANT= LIBRARY_URL + "(2,29)";
        public const string GEO_LOCATION_MARKER_BOLD= LIBRARY_URL + "(7,9)";
        public const string GEO_LOCATION_MARKER= LIBRARY_URL + "(10,21)";
        public const string GEO_LOCATION_MARKER_FOR_AREA= LIBRARY_URL + "(10,28)";
        public const string GEO_POSITION_CURRENT= LIBRARY_URL + "(1,7)";
        public const string GIFT= LIBRARY_URL + "(7,5)";
        public const string GLOBE_DESK= LIBRARY_URL + "(7,17)";
        public const string HAND_CLICKING= LIBRARY_URL + "(2,20)";
        public const string HAND_CLICKING_CIRCLE= LIBRARY_URL + "(7,26)";
        public const string HAND_DARK= LIBRARY_URL + "(9,16)";
        /// <summary>
        /// HAND_NEGATIVE and HAND_POSITIVE on the next line share the second number 6 and differ
        /// only in the first, 10 against 9.
        /// </summary>
        public const string HAND_NEGATIVE= LIBRARY_URL + "(10,6)";
        public const string HAND_POSITIVE= LIBRARY_URL + "(9,6)";
        public const string HANGER= LIBRARY_URL + "(4,14)";
        public const string HEADPHONE= LIBRARY_URL + "(10,1)";
        public const string HEART_DARK= LIBRARY_URL + "(6,13)";
        public const string HEART_TRANSPARANT= LIBRARY_URL + "(9,2)";
        public const string HIERARCHY= LIBRARY_URL + "(8,9)";
        public const string HOLIDAY_GROUP_ACCOMMODATION= LIBRARY_URL + "(8,12)";
        public const string HYPERLINK_LINK_CHAIN = LIBRARY_URL + "(7,14)";
        public const string INFORMATION_IN_CIRCLE_DARK= LIBRARY_URL + "(3,30)";
        public const string KEY= LIBRARY_URL + "(5,23)";
        public const string LAMP_BULB= LIBRARY_URL + "(6,14)";
        public const string LAPTOP= LIBRARY_URL + "(9,10)";
        public const string LIKE= LIBRARY_URL + "(1,9)";
        public const string LINES_THREE= LIBRARY_URL + "(4,18)";
        public const string LIST_UNORDERED= LIBRARY_URL + "(6,17)";
        /// <summary>
        /// LOCK_CLOSED and LOCK_OPEN two lines below share the second number 1 and differ only in
        /// the first, 6 against 7.
        /// </summary>
        public const string LOCK_CLOSED = LIBRARY_URL + "(6,1)";
        public const string LOCK_IN_CIRCLE_DARK= LIBRARY_URL + "(6,23)";
        public const string LOCK_OPEN = LIBRARY_URL + "(7,1)";
        public const string MAIL_AT_SIGN= LIBRARY_URL + "(9,11)";
        public const string MAIL_CHECK_UPDATE= LIBRARY_URL + "(3,28)";
        public const string MAIL_CLOSED= LIBRARY_URL + "(3,3)";
        public const string MAIL_CLOSED_DARK= LIBRARY_URL + "(3,11)";
        public const string MAIL_COLLECTION= LIBRARY_URL + "(2,9)";
        public const string MAIL_OPEN= LIBRARY_URL + "(2,3)";
        public const string MAIL_OUT= LIBRARY_URL + "(10,24)";
        public const string MAIL_SENDING= LIBRARY_URL + "(8,22)";
        public const string MAILBOX= LIBRARY_URL + "(8,25)";
        public const string MALE_AND_FEMALE= LIBRARY_URL + "(8,8)";
        public const string MALE_MODERN_TALL_FULL= LIBRARY_URL + "(2,32)";
        public const string MALE_SIGN= LIBRARY_URL + "(8,13)";
        public const string MAN= LIBRARY_URL + "(6,4)";
        public const string MAN_WITH_TIE= LIBRARY_URL + "(4,13)";
        public const string MAP_SIMPLE= LIBRARY_URL + "(1,19)";
        public const string MAP_WITH_MARKER= LIBRARY_URL + "(6,30)";
        public const string MEDICAL_CLIPBOARD_HEART_BEAT_SIGN= LIBRARY_URL + "(5,13)";
        public const string MEGAPHONE= LIBRARY_URL + "(5,10)";
        public const string MICROPHONE= LIBRARY_URL + "(8,1)";
        public const string MICROPHONE_OLD= LIBRARY_URL + "(9,1)";
        public const string MMAN_FULL_TALL= LIBRARY_URL + "(10,14)";
        public const string MOBILE_PHONE= LIBRARY_URL + "(1,10)";
        public const string MOBILE_PHONE_APPLE= LIBRARY_URL + "(1,11)";
        public const string MOBILE_PHONE_SMS_MESSAGE= LIBRARY_URL + "(5,11)";
        public const string MOBILE_PHONE_WITH_KEYS= LIBRARY_URL + "(4,10)";
        /// <summary>
        /// Sits among the MOBILE_PHONE entries rather than with the other EMPTY constants. Since
        /// const fields are found by name, the position has no effect, and the value is the prefix
        /// followed by "(2,28)".
        /// </summary>
        public const string EMPTY66 = LIBRARY_URL + "(2,28)";
        public const string MOBILE_PHONE_WITH_KEYS_DARK= LIBRARY_URL + "(6,11)";
        public const string MONEY_CASH_DESK= LIBRARY_URL + "(3,1)";
        public const string MONEY_COINS_WITHOUT_CURRENCY= LIBRARY_URL + "(1,25)";
        public const string MONITOR= LIBRARY_URL + "(7,10)";
        public const string MOUSE_WITH_CABLE= LIBRARY_URL + "(4,6)";
        public const string MOUSE_WITH_TO_BUTTONS_LIGHT= LIBRARY_URL + "(7,16)";
        public const string MOVIE_BOARD= LIBRARY_URL + "(9,15)";
        public const string MUSIC_NOTE_SINGLE= LIBRARY_URL + "(10,22)";
        public const string NEW = LIBRARY_URL + "(5,19)";
        public const string NEWS= LIBRARY_URL + "(6,29)";
        public const string ORGANISED_TREE= LIBRARY_URL + "(2,30)";
        public const string PANT = LIBRARY_URL + "(10,19)";
        public const string PAPERCLIP = LIBRARY_URL + "(1,6)";
        public const string PARK_HOLIDAY_TREE_HOUSES= LIBRARY_URL + "(7,12)";
        public const string PEN_IN_CIRCLE_DARK= LIBRARY_URL + "(5,16)";
        public const string PERCENT_IN_CIRCLE_DARK= LIBRARY_URL + "(3,15)";
        public const string PERSON_RELATION_BETWEEN_LINES= LIBRARY_URL + "(9,9)";
        /// <summary>
        /// Like EMPTY66, this is placed outside the EMPTY run; its value is the prefix followed by
        /// "(9,26)".
        /// </summary>
        public const string EMPTY67 = LIBRARY_URL + "(9,26)";
        public const string PHONE_OLD = LIBRARY_URL + "(1,30)";
        public const string PHONE_RINGING= LIBRARY_URL + "(8,11)";
        public const string PIANO_KEYS= LIBRARY_URL + "(9,22)";
        public const string PICTURE_PORTRAIT= LIBRARY_URL + "(2,26)";
        public const string PIG_FOR_MONEY_SAVING= LIBRARY_URL + "(10,29)";
        public const string PLANT= LIBRARY_URL + "(2,16)";
        public const string PLAY_IN_BLACK_CIRCLE= LIBRARY_URL + "(8,2)";
        public const string PLUS_SIGN_IN_CIRCLE_DARKS= LIBRARY_URL + "(4,21)";
        public const string POIWER_SIGN= LIBRARY_URL + "(6,5)";
        public const string PRESENTATION_SCREEN= LIBRARY_URL + "(5,22)";
        public const string PRINTER= LIBRARY_URL + "(5,1)";
        public const string PUSH_PIN= LIBRARY_URL + "(3,6)";
        public const string QRCODE= LIBRARY_URL + "(7,29)";
        public const string QUEUE= LIBRARY_URL + "(7,8)";
        public const string RESTAURANT_SERVICE_LUXE= LIBRARY_URL + "(3,29)";
        public const string ROOM_SIGN_DO_NOT_DISTURB= LIBRARY_URL + "(4,29)";
        public const string SALE_SIGN= LIBRARY_URL + "(1,16)";
        public const string SALE_SIGN_DARK= LIBRARY_URL + "(10,15)";
        public const string SCISSOR= LIBRARY_URL + "(2,14)";
        public const string SCOOTER= LIBRARY_URL + "(1,31)";
        public const string SEARCH= LIBRARY_URL + "(2,21)";
        public const string SEARCH_WITH_COG= LIBRARY_URL + "(3,21)";
        public const string SECURITY_PIN_WITH_HAND= LIBRARY_URL + "(2,8)";
        public const string SHIRT= LIBRARY_URL + "(1,20)";
        public const string SHOP= LIBRARY_URL + "(2,7)";
        public const string SHOPPING_BASKET= LIBRARY_URL + "(6,6)";
        public const string SHOPPING_BASKET_DARK= LIBRARY_URL + "(5,7)";
        public const string SHOPPING_CART_BLACK= LIBRARY_URL + "(1,3)";
        public const string SHOPPING_CART_WITH_ITEMS= LIBRARY_URL + "(2,1)";
        public const string SIGN_ALERT_IN_CIRCLE_DARK= LIBRARY_URL + "(3,24)";
        public const string SIGN_ALERT_IN_TRIANGLE_DARK= LIBRARY_URL + "(7,24)";
        public const string SOPPING_BAG_LIGHT= LIBRARY_URL + "(6,7)";
        public const string SPEAKER_ON= LIBRARY_URL + "(4,30)";
        public const string SQUARES_FOUR_TWO_BY_TWO= LIBRARY_URL + "(3,18)";
        public const string SQUARES_NINE_THREE_BY_THREE= LIBRARY_URL + "(8,17)";
        public const string SUN= LIBRARY_URL + "(3,4)";
        public const string SUN_DARK = LIBRARY_URL + "(3,12)";
        public const string TABLE= LIBRARY_URL + "(10,17)";
        public const string TAG= LIBRARY_URL + "(9,5)";
        /// <summary>
        /// TAG_MULTIPLE and TAG_SINGLE on the next line share the second number 8 and differ only
        /// in the first, 5 against 4. TAG above uses "(9,5)" and shares no number with either.
        /// </summary>
        public const string TAG_MULTIPLE= LIBRARY_URL + "(5,8)";
        public const string TAG_SINGLE= LIBRARY_URL + "(4,8)";
        public const string TELEVISION_AND_REMOTECONTROL= LIBRARY_URL + "(8,10)";
        public const string TENT= LIBRARY_URL + "(2,10)";
        public const string THREE_PEOPLE= LIBRARY_URL + "(4,4)";
        public const string TICKET= LIBRARY_URL + "(10,7)";
        public const string TRASH= LIBRARY_URL + "(7,6)";
        public const string TROLLEY_EMPTY= LIBRARY_URL + "(7,7)";
        public const string TWO_CLOUD_CHATTING= LIBRARY_URL + "(10,5)";
        /// <summary>
        /// Uses "(1,1)", the smallest pair among the non-default entries, and is a different string
        /// from DEFAULT, whose pair is "(0,0)". A caller that compares against one of them will not
        /// match the other. The full value is
        /// "library:Resources/CALRIBEX.ASF.Model/Resources/Icons/icons24x24.png[24,24](1,1)".
        /// </summary>
        public const string UNKNOWN= LIBRARY_URL + "(1,1)";
        public const string UPLOAD_FROM_CLOUD= LIBRARY_URL + "(2,27)";
        public const string USBSTICK= LIBRARY_URL + "(4,5)";
        public const string USER_IN_CIRCLE= LIBRARY_URL + "(1,8)";
        public const string USER_LIGHT= LIBRARY_URL + "(6,15)";
        public const string USER_LOCKED= LIBRARY_URL + "(8,27)";
        public const string USER_RESET= LIBRARY_URL + "(9,27)";
        public const string USER_WITH_TWO_OTHER_USERS= LIBRARY_URL + "(4,23)";
        /// <summary>
        /// Another EMPTY constant placed outside the numbered run, here among the USER entries; its
        /// value is the prefix followed by "(1,27)".
        /// </summary>
        public const string EMPTY65= LIBRARY_URL + "(1,27)";
        public const string USERS_TWO= LIBRARY_URL + "(2,23)";
        /// <summary>
        /// Built the same way as its neighbours; its value is the prefix followed by "(10,10)".
        /// </summary>
        public const string VVV= LIBRARY_URL + "(10,10)";
        public const string WAITING_ICON= LIBRARY_URL + "(1,17)";
        public const string WALLET= LIBRARY_URL + "(8,29)";
        public const string WALLET_OLD= LIBRARY_URL + "(9,29)";
        public const string WEBCAM= LIBRARY_URL + "(6,10)";
        public const string WINDOW_POPUP= LIBRARY_URL + "(8,14)";
        public const string WOMAN= LIBRARY_URL + "(5,4)";
        /// <summary>
        /// A new entry can go anywhere in the class body, but as a const its initializer must be a
        /// constant expression. String literals and LIBRARY_URL are allowed; values computed at run
        /// time, such as method results, are not.
        /// </summary>
        public const string WORLD= LIBRARY_URL + "(8,7)";
    }
}
