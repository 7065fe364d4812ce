<%@ Page Language="C#" %>
<!DOCTYPE html>
<html>
<head>
    <title>Error</title>
</head>
<body>
    <p>The page could not be opened. Please try again or contact the administrator.</p>
</body>
</html>
