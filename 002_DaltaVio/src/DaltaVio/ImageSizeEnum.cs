/*
 * Image sizes from SMALL at 16 to VERYLARGE at 128; the members are not declared in value order,
 * so compare them by value.
 */
namespace DaltaVio {
    public enum ImageSizeEnum {
        VERYLARGE = 128,
        LARGE = 48,
        LARGE2 = 54,
        NORMAL = 32,
        SMALL2 = 24,
        SMALL = 16
    }
}
