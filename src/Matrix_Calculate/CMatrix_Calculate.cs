/*
 * Provides a small dense matrix type and static operations on it, storing every matrix as a flat
 * row-major list of doubles with separate row and column counts. CMatrix holds the data and offers
 * row and column extraction, a validity check and console printing. CMatrix_Operations builds a
 * new CMatrix for each product, cross product, sum, difference, transpose, normalisation, minor
 * and inverse, and none of them change their inputs. Several operations report bad input by
 * returning a matrix whose sizes stay zero and whose Matrix_Error_Inform holds a message, which
 * is_Matrix_Exist can detect. The determinant and inverse routines handle only 2x2 and 3x3 data.
 */
using System;
using System.Collections.Generic;

namespace Matrix_Calculate
{
    /// <summary>
    /// Element (r, c), counted from zero, sits at Matrix_Numbers[r * Matrix_Size_Column + c].
    /// Callers must keep Matrix_Numbers.Count equal to rows * columns, because no member checks it.
    /// </summary>
    public class CMatrix
    {
        /// <summary>
        /// Read only by show_Matrix_Dos, as the printed heading.
        /// </summary>
        public String Matrix_Name;

        public int Matrix_Size_Row;
        public int Matrix_Size_Column;

        /// <summary>
        /// Message text describing a failed operation; is_Matrix_Exist clears it when both sizes
        /// are non-zero.
        /// </summary>
        public String Matrix_Error_Inform;
        /// <summary>
        /// Starts as an empty list in every instance, so the array constructor and the operations
        /// can Add to it directly.
        /// </summary>
        public List<double> Matrix_Numbers = new List<double>();

        /// <summary>
        /// Builds an empty 0x0 matrix; most operations start from this and fill in sizes and values
        /// only on success.
        /// </summary>
        public CMatrix()
        {
            this.Matrix_Size_Row = 0;
            this.Matrix_Size_Column = 0;

            this.Matrix_Error_Inform = "Matirx is empty!";
        }

        /// <summary>
        /// Keeps the caller's list object itself, so a later change made through either reference
        /// is seen by both.
        /// </summary>
        public CMatrix(List<double> New_Matrix_Numbers, int New_Matrix_Size_Row, int New_Matrix_Size_Column)
        {
            this.Matrix_Numbers      = New_Matrix_Numbers;

            this.Matrix_Size_Row    = New_Matrix_Size_Row;
            this.Matrix_Size_Column = New_Matrix_Size_Column;
        }

        /// <summary>
        /// Copies the first rows * columns values. Extra array entries are ignored, and a shorter
        /// array makes the indexer throw.
        /// </summary>
        public CMatrix(double[] New_Matrix_Numbers, int New_Matrix_Size_Row, int New_Matrix_Size_Column)
        {
            this.Matrix_Size_Row = New_Matrix_Size_Row;
            this.Matrix_Size_Column = New_Matrix_Size_Column;

            for (int index = 0; index < New_Matrix_Size_Row * New_Matrix_Size_Column; index++)
            {
                this.Matrix_Numbers.Add(New_Matrix_Numbers[index]);
            }
        }

        /// <summary>
        /// Replaces the stored list reference with the caller's list, again without copying.
        /// </summary>
        public void Set_Matrix(List<double> New_Matrix_Numbers, int New_Matrix_Size_Row, int New_Matrix_Size_Column)
        {

            this.Matrix_Size_Row    = New_Matrix_Size_Row;
            this.Matrix_Size_Column = New_Matrix_Size_Column;

            this.Matrix_Numbers     = New_Matrix_Numbers;
        }

        public void Set_Matrix(double[] New_Matrix_Numbers, int New_Matrix_Size_Row, int New_Matrix_Size_Column)
        {
            this.Matrix_Size_Row    = New_Matrix_Size_Row;
            this.Matrix_Size_Column = New_Matrix_Size_Column;

            // Empties the current list in place before copying. If that list came from the list
            // constructor or the list overload, the caller's list is emptied and refilled too.
            this.Matrix_Numbers.Clear();
            for (int index = 0; index < New_Matrix_Size_Row * New_Matrix_Size_Column; index++)
            {
                this.Matrix_Numbers.Add(New_Matrix_Numbers[index]);
            }
        }

        /// <summary>
        /// Returns row Line_of_Row, counted from one, as a 1 x columns matrix; a number above the
        /// row count yields the empty 0x0 matrix.
        /// </summary>
        public CMatrix get_Sub_Matrix_Row(int Line_of_Row)
        {
            CMatrix Inside_Sub_Matrix_Row = new CMatrix();

            if (Line_of_Row > this.Matrix_Size_Row)
            {
                return Inside_Sub_Matrix_Row;
            }

            Inside_Sub_Matrix_Row.Matrix_Size_Row     = 1;
            Inside_Sub_Matrix_Row.Matrix_Size_Column  = this.Matrix_Size_Column;

            Line_of_Row--;
            for (int index = 0; index < this.Matrix_Size_Column; index++)
            {
                // Example: for a 2x3 matrix and Line_of_Row = 2, the decremented row 1 reads
                // indices 3, 4 and 5.
                Inside_Sub_Matrix_Row.Matrix_Numbers.Add(this.Matrix_Numbers[Line_of_Row * Matrix_Size_Column + index]);
            }

            return Inside_Sub_Matrix_Row;
        }

        /// <summary>
        /// Returns column Line_of_Column, counted from one, as a rows x 1 matrix; a number above
        /// the column count yields the empty 0x0 matrix.
        /// </summary>
        public CMatrix get_Sub_Matrix_Column(int Line_of_Column)
        {
            CMatrix Inside_Sub_Matrix_Coulumn = new CMatrix();

            if (Line_of_Column > this.Matrix_Size_Column)
            {
                return Inside_Sub_Matrix_Coulumn;
            }

            Inside_Sub_Matrix_Coulumn.Matrix_Size_Row = this.Matrix_Size_Row;
            Inside_Sub_Matrix_Coulumn.Matrix_Size_Column = 1;

            Line_of_Column--;
            for (int index = 0; index < this.Matrix_Size_Row; index++)
            {
                // Steps down the column by the row stride, so column 2 of a 2x3 matrix reads
                // indices 1 and 4.
                Inside_Sub_Matrix_Coulumn.Matrix_Numbers.Add(this.Matrix_Numbers[index * Matrix_Size_Column + Line_of_Column]);
            }

            return Inside_Sub_Matrix_Coulumn; 
        }

        /// <summary>
        /// Reports whether both dimensions are non-zero. It looks only at the counts, not at the
        /// list contents, and leaves the error text unchanged when it returns false.
        /// </summary>
        public bool is_Matrix_Exist()
        {
            if (Matrix_Size_Row == 0 || Matrix_Size_Column == 0)
            {
                return false;
            }

            this.Matrix_Error_Inform = String.Empty;
            return true;
        }

        /// <summary>
        /// Writes the name, then each row on its own line, with every value followed by a tab, to
        /// the console.
        /// </summary>
        public void show_Matrix_Dos()
        {
            Console.Write(this.Matrix_Name + " =\n");

            for (int index_Row = 0; index_Row < this.Matrix_Size_Row; index_Row++)
            {
                for (int index_Column = 0; index_Column < this.Matrix_Size_Column; index_Column++)
                {
                    Console.Write(Matrix_Numbers[index_Row * Matrix_Size_Column + index_Column] + "\t");
                }
                Console.Write("\n");
            }
        }
    }

    /// <summary>
    /// Stateless: every operation is static, and the instance constructor does nothing.
    /// </summary>
    public class CMatrix_Operations
    {

        public CMatrix_Operations()
        {

        }

        /// <summary>
        /// Matrix product A x B, giving rows(A) x columns(B); mismatched inner sizes give a 0x0
        /// matrix with an error message.
        /// </summary>
        public static CMatrix dot(CMatrix Matrix_A, CMatrix Matrix_B)
        {
            CMatrix Inside_Matrix = new CMatrix();

            if (Matrix_A.Matrix_Size_Column != Matrix_B.Matrix_Size_Row)
            {
                Inside_Matrix.Matrix_Size_Row = 0;
                Inside_Matrix.Matrix_Size_Column = 0;
                Inside_Matrix.Matrix_Error_Inform = "error of dot: error size of matrix";

                return Inside_Matrix;
            }

            Inside_Matrix.Matrix_Size_Row    = Matrix_A.Matrix_Size_Row;
            Inside_Matrix.Matrix_Size_Column = Matrix_B.Matrix_Size_Column;

            for (int index_Row = 0; index_Row < Inside_Matrix.Matrix_Size_Row; index_Row++)
            {
                for (int index_Column = 0; index_Column < Inside_Matrix.Matrix_Size_Column; index_Column++)
                {
                    int index_Loop;
                    double Inside_Number = 0;

                    for (index_Loop = 0; index_Loop < Matrix_A.Matrix_Size_Column; index_Loop++)
                    {
                        // Walks row index_Row of A with stride 1 and column index_Column of B with
                        // stride columns(B). Example: for A 2x3 and B 3x2, entry (1,0) sums
                        // A[3]*B[0] + A[4]*B[2] + A[5]*B[4].
                        Inside_Number += Matrix_A.Matrix_Numbers[index_Row * Matrix_A.Matrix_Size_Column + index_Loop] * Matrix_B.Matrix_Numbers[index_Column + index_Loop * Matrix_B.Matrix_Size_Column];
                    }
                    Inside_Matrix.Matrix_Numbers.Add(Inside_Number);
                }
            }

            return Inside_Matrix;
        }

        /// <summary>
        /// Scales every element by Num with no size check, so a 0x0 input gives a 0x0 result.
        /// </summary>
        public static CMatrix dot(double Num, CMatrix Matrix_A)
        {

            CMatrix Inside_Matrix = new CMatrix();

            Inside_Matrix.Matrix_Size_Row = Matrix_A.Matrix_Size_Row;
            Inside_Matrix.Matrix_Size_Column = Matrix_A.Matrix_Size_Column;

            for (int index = 0; index < Matrix_A.Matrix_Numbers.Count; index++)
            {
                Inside_Matrix.Matrix_Numbers.Add(Matrix_A.Matrix_Numbers[index] * Num);
            }

            return Inside_Matrix;
        }

        /// <summary>
        /// Cross product of two 1x3 row vectors; any other shape returns a 0x0 matrix with an error
        /// message.
        /// </summary>
        public static CMatrix cross(CMatrix Matrix_A, CMatrix Matrix_B)
        {
            CMatrix Inside_Matrix = new CMatrix();

            if (Matrix_A.Matrix_Size_Row != 1)
            {
                Inside_Matrix.Matrix_Error_Inform = "error of 'cross': it is not a matrix of 1x3";
                return Inside_Matrix;
            }
            if (Matrix_B.Matrix_Size_Row != 1)
            {
                Inside_Matrix.Matrix_Error_Inform = "error of 'cross': it is not a matrix of 1x3";
                return Inside_Matrix;
            }
            if (Matrix_A.Matrix_Size_Column != 3)
            {
                Inside_Matrix.Matrix_Error_Inform = "error of 'cross': it is not a matrix of 1x3";
                return Inside_Matrix;
            }
            if(Matrix_B.Matrix_Size_Column != 3)
            {
                Inside_Matrix.Matrix_Error_Inform = "error of 'cross':i t is not a matrix of 1x3";
                return Inside_Matrix;
            }

            Inside_Matrix.Matrix_Size_Row = 1;
            Inside_Matrix.Matrix_Size_Column = 3;

            double a = Matrix_A.Matrix_Numbers[0],
                   b = Matrix_A.Matrix_Numbers[1],
                   c = Matrix_A.Matrix_Numbers[2],

                   d = Matrix_B.Matrix_Numbers[0],
                   e = Matrix_B.Matrix_Numbers[1],
                   f = Matrix_B.Matrix_Numbers[2];

            // Example: (1,0,0) crossed with (0,1,0) gives (0*0 - 0*1, 0*0 - 1*0, 1*1 - 0*0) =
            // (0,0,1).
            Inside_Matrix.Matrix_Numbers.Add(b * f - c * e);
            Inside_Matrix.Matrix_Numbers.Add(c * d - a * f);
            Inside_Matrix.Matrix_Numbers.Add(a * e - b * d);

            return Inside_Matrix;
        }

        /// <summary>
        /// Element-wise sum; row and column counts must both match, otherwise the result is 0x0
        /// with an error message.
        /// </summary>
        public static CMatrix add(CMatrix Matrix_A, CMatrix Matrix_B)
        {
            CMatrix Inside_Matrix = new CMatrix();

            if (Matrix_A.Matrix_Size_Row != Matrix_B.Matrix_Size_Row || Matrix_A.Matrix_Size_Column != Matrix_B.Matrix_Size_Column)
            {
                Inside_Matrix.Matrix_Error_Inform = "error of 'add': the size is now same";
                return Inside_Matrix;
            }

            Inside_Matrix.Matrix_Size_Row = Matrix_A.Matrix_Size_Row;
            Inside_Matrix.Matrix_Size_Column = Matrix_A.Matrix_Size_Column;


            for (int index = 0; index < Matrix_A.Matrix_Numbers.Count; index++)
            {
                Inside_Matrix.Matrix_Numbers.Add(Matrix_A.Matrix_Numbers[index] + Matrix_B.Matrix_Numbers[index]);
            }

            return Inside_Matrix;
        }

        /// <summary>
        /// Element-wise A minus B, computed the same way as sub; the two differ only in the wording
        /// of the error message.
        /// </summary>
        public static CMatrix menus(CMatrix Matrix_A, CMatrix Matrix_B)
        {
            CMatrix Inside_Matrix = new CMatrix();

            if (Matrix_A.Matrix_Size_Row != Matrix_B.Matrix_Size_Row || Matrix_A.Matrix_Size_Column != Matrix_B.Matrix_Size_Column)
            {
                Inside_Matrix.Matrix_Error_Inform = "error of 'menus': the size is now same";
                return Inside_Matrix;
            }

            Inside_Matrix.Matrix_Size_Row = Matrix_A.Matrix_Size_Row;
            Inside_Matrix.Matrix_Size_Column = Matrix_A.Matrix_Size_Column;

            for (int index = 0; index < Matrix_A.Matrix_Numbers.Count; index++)
            {
                Inside_Matrix.Matrix_Numbers.Add(Matrix_A.Matrix_Numbers[index] - Matrix_B.Matrix_Numbers[index]);
            }

            return Inside_Matrix;
        }

        /// <summary>
        /// Element-wise A minus B, under the same size rule as add.
        /// </summary>
        public static CMatrix sub(CMatrix Matrix_A, CMatrix Matrix_B)
        {
            CMatrix Inside_Matrix = new CMatrix();

            if (Matrix_A.Matrix_Size_Row != Matrix_B.Matrix_Size_Row || Matrix_A.Matrix_Size_Column != Matrix_B.Matrix_Size_Column)
            {
                Inside_Matrix.Matrix_Error_Inform = "error of 'sub': the size is now same";
                return Inside_Matrix;
            }

            Inside_Matrix.Matrix_Size_Row    = Matrix_A.Matrix_Size_Row;
            Inside_Matrix.Matrix_Size_Column = Matrix_A.Matrix_Size_Column;

            for (int index = 0; index < Matrix_A.Matrix_Numbers.Count; index++)
            {
                Inside_Matrix.Matrix_Numbers.Add(Matrix_A.Matrix_Numbers[index] - Matrix_B.Matrix_Numbers[index]);
            }

            return Inside_Matrix;
        }

        /// <summary>
        /// Transpose: row r of the result is column r of the input. Example: a 2x3 matrix holding
        /// 1..6 becomes a 3x2 matrix holding 1, 4, 2, 5, 3, 6.
        /// </summary>
        public static CMatrix trans(CMatrix Matrix_A)
        {
            CMatrix Inside_Matrix = new CMatrix();

            Inside_Matrix.Matrix_Size_Row    = Matrix_A.Matrix_Size_Column;
            Inside_Matrix.Matrix_Size_Column = Matrix_A.Matrix_Size_Row;

            for (int index_Row = 0; index_Row < Matrix_A.Matrix_Size_Column; index_Row++)
            {
                for (int index_Column = 0; index_Column < Matrix_A.Matrix_Size_Row; index_Column++)
                {
                    Inside_Matrix.Matrix_Numbers.Add(Matrix_A.Matrix_Numbers[index_Column * Matrix_A.Matrix_Size_Column + index_Row]);
                }
            }

            return Inside_Matrix;
        }

        /// <summary>
        /// Divides every element by the Euclidean length of all elements taken together, so a 1x2
        /// input (3, 4) becomes (0.6, 0.8).
        /// </summary>
        public static CMatrix unitize(CMatrix Matrix_A)
        {
            CMatrix Inside_Matrix = new CMatrix();
            int index;
            double Length = 0;

            Inside_Matrix.Matrix_Size_Row    = Matrix_A.Matrix_Size_Row;
            Inside_Matrix.Matrix_Size_Column = Matrix_A.Matrix_Size_Column;

            for (index = 0; index < Matrix_A.Matrix_Numbers.Count; index++)
            {
                Length += Matrix_A.Matrix_Numbers[index] * Matrix_A.Matrix_Numbers[index];
            }
            Length = Math.Sqrt(Length);

            // An all-zero input would otherwise divide by zero; using 1 instead returns an
            // all-zero copy.
            if (Length == 0)
                Length = 1;

            for (index = 0; index < Matrix_A.Matrix_Numbers.Count; index++)
            {
                Inside_Matrix.Matrix_Numbers.Add(Matrix_A.Matrix_Numbers[index] / Length);
            }

            return Inside_Matrix;
        }

        /// <summary>
        /// Determinant of a 3x3 matrix by the rule of Sarrus on row-major indices 0..8. The size
        /// fields are not read, so the list must hold at least nine values.
        /// </summary>
        public static double det3(CMatrix Matrix_A)
        {
            double Inside_Det = Matrix_A.Matrix_Numbers[0] * Matrix_A.Matrix_Numbers[4] * Matrix_A.Matrix_Numbers[8];
            Inside_Det += Matrix_A.Matrix_Numbers[1] * Matrix_A.Matrix_Numbers[5] * Matrix_A.Matrix_Numbers[6];
            Inside_Det += Matrix_A.Matrix_Numbers[2] * Matrix_A.Matrix_Numbers[3] * Matrix_A.Matrix_Numbers[7];

            Inside_Det -= Matrix_A.Matrix_Numbers[2] * Matrix_A.Matrix_Numbers[4] * Matrix_A.Matrix_Numbers[6];
            Inside_Det -= Matrix_A.Matrix_Numbers[1] * Matrix_A.Matrix_Numbers[3] * Matrix_A.Matrix_Numbers[8];
            Inside_Det -= Matrix_A.Matrix_Numbers[0] * Matrix_A.Matrix_Numbers[5] * Matrix_A.Matrix_Numbers[7];

            return Inside_Det;
        }

        /// <summary>
        /// Determinant ad - bc of a 2x2 matrix held at indices 0..3; only the first four values are
        /// read.
        /// </summary>
        public static double det2(CMatrix Matrix_A)
        {
            double Inside_Det = Matrix_A.Matrix_Numbers[0] * Matrix_A.Matrix_Numbers[3] - Matrix_A.Matrix_Numbers[1] * Matrix_A.Matrix_Numbers[2];

            return Inside_Det;
        }

        /// <summary>
        /// Minor of a square matrix: drops row x and column y, both counted from zero, and keeps
        /// the rest in row-major order.
        /// </summary>
        public static CMatrix coj(CMatrix Matrix_A, int x, int y)
        {
            CMatrix Inside_Matrix = new CMatrix();

            Inside_Matrix.Matrix_Size_Row = Matrix_A.Matrix_Size_Row - 1;
            Inside_Matrix.Matrix_Size_Column =Matrix_A.Matrix_Size_Column - 1;

            if (Matrix_A.Matrix_Size_Row != Matrix_A.Matrix_Size_Column)
            {
                return Inside_Matrix;
            }

            for (int index_Row = 0; index_Row < Matrix_A.Matrix_Size_Row; index_Row++)
            {
                for (int index_Column = 0; index_Column < Matrix_A.Matrix_Size_Column; index_Column++)
                {
                    // Example: a 3x3 matrix with x = 0 and y = 1 keeps indices 3, 5, 6 and 8.
                    if (index_Row == x || index_Column == y)
                        continue;

                    Inside_Matrix.Matrix_Numbers.Add(Matrix_A.Matrix_Numbers[index_Row * Matrix_A.Matrix_Size_Column + index_Column]);
                }
            }

            return Inside_Matrix;
        }

        /// <summary>
        /// Inverse by the adjugate: each entry is a signed 2x2 minor divided by the 3x3
        /// determinant. A non-square input returns the empty 0x0 matrix.
        /// </summary>
        public static CMatrix inv(CMatrix Matrix_A)
        {
            CMatrix Inside_Matrix = new CMatrix();

            int index_Row, index_Column;

            if (Matrix_A.Matrix_Size_Row != Matrix_A.Matrix_Size_Column)
            {
                return Inside_Matrix;
            }
            // det3 is used whatever the size, which ties this routine to 3x3 input. A zero
            // determinant makes the double division give infinite or NaN entries.
            double Determinate = det3(Matrix_A);

            Inside_Matrix.Matrix_Size_Row = Matrix_A.Matrix_Size_Row;
            Inside_Matrix.Matrix_Size_Column = Matrix_A.Matrix_Size_Column;

            for (index_Row = 0; index_Row < Matrix_A.Matrix_Size_Row; index_Row++)
            {
                for (index_Column = 0; index_Column < Matrix_A.Matrix_Size_Column; index_Column++)
                {
                    // Passing column before row takes the minor at the transposed position, which
                    // turns cofactors into the adjugate. Example: for diag(2,2,2), det3 is 8 and
                    // entry (0,0) is +det2([2,0,0,2]) / 8 = 4 / 8 = 0.5.
                    Inside_Matrix.Matrix_Numbers.Add(Math.Pow(-1, index_Column + index_Row) * det2(coj(Matrix_A, index_Column, index_Row)) / Determinate);
                }
            }

            return Inside_Matrix;
        }
    }

}
