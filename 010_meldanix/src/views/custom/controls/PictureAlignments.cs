/*
 * Nine picture alignment positions forming a three-by-three grid of vertical and horizontal
 * placements.
 */
namespace meldanix.views.custom.controls {
    public enum PictureAlignments { TOP_LEFT, TOP_CENTER, TOP_RIGHT,
                             MIDDLE_LEFT, MIDDLE_CENTER, MIDDLE_RIGHT,
                             BOTTOM_LEFT, BOTTOM_CENTER, BOTTOM_RIGHT};
}
