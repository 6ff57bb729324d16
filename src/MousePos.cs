/*
 * Internal struct holding a mouse position as two double fields.
 */
namespace MControls
{
    struct MousePos
    {
        public double dblX, dblY;
    }
}
