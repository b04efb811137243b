namespace System.Drawing{

    /// <summary>
    /// Represents a line segment between two points.  Useful in computational geometry <br />
    /// operations.
    /// </summary>
    public class Line{
        private PointF startPos;
        private PointF endPos;
        /// <summary>
        /// Creates a line with no starting and ending points.  Corresponds <br />
        /// to the static (read-only) field: Line.Empty
        /// </summary>
        /// <remarks>
        /// The normal Empty idiom of offering the default constructor as a public <br />
        /// Line() method on which to call IsEmpty fails because the default <br />
        /// constructor, using the parameterized constructor's initializer chain, <br />
        /// will initialize its publicly accessible properties to non-null values <br />
        /// thus leaving it in a non-empty state.
        /// </remarks>
        protected Line() {
        }
        /// <summary>
        /// The points are stored as given; two equal points make a zero-length segment, which makes
        /// the denominator in LinesIntersect zero.
        /// </summary>
        public Line(PointF point1, PointF point2){
            startPos = point1;
            endPos  = point2;
        }
        /// <summary>
        /// Gets the point where the finite segments defined by the two lines <br />
        /// intersect, or (0, 0) when they do not intersect.
        /// </summary>
        /// <param name="firstLine">The line to find an intersection point with.</param>
        /// <param name="secondLine">The line to find an intersection point with.</param>
        public static PointF LinesIntersect(Line firstLine, Line secondLine){
            // u_a is the fraction along firstLine where the two infinite lines meet, and u_b the
            // same along secondLine; both share one denominator, which is zero when the segments
            // are parallel or collinear.
            double u_a =
            ( ( secondLine.endPos.X - secondLine.startPos.X ) *
            ( firstLine.startPos.Y - secondLine.startPos.Y ) - 
            ( secondLine.endPos.Y - secondLine.startPos.Y ) *
            ( firstLine.startPos.X - secondLine.startPos.X ) ) / 
            ( ( secondLine.endPos.Y - secondLine.startPos.Y ) *
            ( firstLine.endPos.X - firstLine.startPos.X) -
            ( secondLine.endPos.X - secondLine.startPos.X ) *
            ( firstLine.endPos.Y - firstLine.startPos.Y ) );

            double u_b =
            ( ( firstLine.endPos.X - firstLine.startPos.X ) *

            ( firstLine.startPos.Y - secondLine.startPos.Y ) -
            ( firstLine.endPos.Y - firstLine.startPos.Y ) *
            ( firstLine.startPos.X - secondLine.startPos.X ) ) /
            ( ( secondLine.endPos.Y - secondLine.startPos.Y ) *
            ( firstLine.endPos.X - firstLine.startPos.X) -
            ( secondLine.endPos.X - secondLine.startPos.X ) *
            ( firstLine.endPos.Y - firstLine.startPos.Y ) );
            
            // Only values in 0 to 1 inclusive on both segments count as a crossing, so touching at
            // an endpoint is reported. Example: (0,0)-(2,2) and (0,2)-(2,0) give u_a = u_b = 0.5,
            // hence (1,1).
            if(u_a >= 0 && u_a <= 1 && u_b >= 0 && u_b <= 1){
                // lines intersect;
                // let's find out where they do.

                double xPoint = firstLine.startPos.X + u_a * ( firstLine.endPos.X - firstLine.startPos.X);
                double yPoint = firstLine.startPos.Y + u_a * ( firstLine.endPos.Y - firstLine.startPos.Y);


                return new PointF((float)xPoint, (float)yPoint);

            } else {
                // No crossing returns (0,0), which cannot be told apart from a real crossing at
                // the origin. Parallel segments give NaN or infinity, which fails the range test
                // and ends here.
                return new PointF(0, 0);
            }
        }
        /// <summary>
        /// Indicates where the calling line segment starts.
        /// </summary>
        public PointF StartPos{
            get{
                return startPos;
            }
            set{
                startPos = value;
            }
        }
        /// <summary>
        /// Indicates where the calling line segment ends.
        /// </summary>
        public PointF EndPos{
            get{
                return endPos;
            }
            set{
                endPos = value;
            }
        }
        /// <summary>
        /// Gets a Line structure that has no starting and ending values.
        /// </summary>
        /// <example>Dim myLine as Line = Line.Empty</example>
        public static readonly Line Empty = new Line();
    }


}
