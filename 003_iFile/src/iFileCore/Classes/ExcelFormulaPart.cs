/*
 * Builds Excel formula text that sums weighted cells, either across columns of one row or down
 * rows of one column, writing each part as weight*cell joined by plus signs.
 */
using System.Collections.Generic;

namespace iFile.iFileCore.Classes {
    class ExcelFormulaPart {
        public double weight;
        public string Col;
        public int Row;

        public static string GetFormulaByRow(List<ExcelFormulaPart> xlFormlParts, int row) {
            if (xlFormlParts == null || xlFormlParts.Count == 0) return string.Empty;
            var formula = "=";
            for (var i = 0; i < xlFormlParts.Count; i++) {
                if (i > 0) formula += "+";
                // For parts (1, B) and (-1, C) at row 7 this yields =1*B7+-1*C7; a null or empty
                // list gives an empty string instead of a bare equals sign.
                formula += xlFormlParts[i].weight + "*" + xlFormlParts[i].Col + row;
            }
            return formula;
        }

        public static string GetFormulaByColumn(List<ExcelFormulaPart> xlFormlParts, string col) {
            if (xlFormlParts == null || xlFormlParts.Count == 0) return string.Empty;
            var formula = "=";
            for (var i = 0; i < xlFormlParts.Count; i++) {
                if (i > 0) formula += "+";
                formula += xlFormlParts[i].weight + "*" + col + xlFormlParts[i].Row;
            }
            return formula;
        }
    }
}
