/*
 * Returns true only for boxed Int16, Int32, Int64, Decimal, Single or Double; null and every other
 * type return false.
 */
using System;

public static class ExtensionMethod {
    public static bool isNumeric(this object obj) {
        if ( obj == null || obj is DateTime || obj is Boolean ){
            return false; 
        }
        
        if ( obj is Int16 || obj is Int32 || obj is Int64 || obj is Decimal || obj is Single || obj is Double ) {
            return true;
        }
        
        return false;
    }
}
