/*
 * Holds a condition's statements in an untyped ArrayList, left null until assigned.
 */
using System.Collections;

namespace ValteRen
{
    public class clsCondition
    {
        public ArrayList arraylistStatements;
    }
}
